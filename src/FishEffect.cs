/*
 * Drives the look and hit areas of one fish object from its direct children. Awake scans the
 * children once and caches animators, colliders and background objects into lists. After that,
 * OnEnable restores the live state, onReadyDead only turns off the colliders, and onDead also sets
 * the death animation and hides the backgrounds. Each toggle loop skips entries destroyed since
 * the scan.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System.Runtime;
using System.Collections.Generic;

public class FishEffect : QWMonoBehaviour
{
	private List<UnityEngine.Transform> _bodys = new List<UnityEngine.Transform>();

	public List<UnityEngine.Collider2D> _bodyColliders = new List<UnityEngine.Collider2D>();

	private List<UnityEngine.Animator> _bodyHPAnimators = new List<UnityEngine.Animator>();

	private List<UnityEngine.Animator> _bodyDieAnimators = new List<UnityEngine.Animator>();

	private List<UnityEngine.Transform> _bgTransforms = new List<UnityEngine.Transform>();

	private int _HP = 1;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// Unity runs Awake before the first OnEnable, so the lists are filled before initFish
		// first uses them.
		this.getBodys();
		this.getBackgroud();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void getBodys()
	{
		int childCount = _transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = _transform.GetChild(i);
			// Only direct children are scanned, and the name must match exactly; animators and
			// colliders are gathered from every child, not just those named body.
			if (child.gameObject.name == "body")
			{
				_bodys.Add(child);
			}
			Animator animator = child.GetComponent<Animator>();
			if (animator != null)
			{
				// An animator with both an HP and a die parameter goes into both lists, so setHp
				// drives both values on it.
				int paramCount = animator.parameters.Length;
				for (int j = 0; j < paramCount; j++)
				{
					if (animator.parameters[j].name == "HP")
					{
						_bodyHPAnimators.Add(animator);
					}
					if (animator.parameters[j].name == "die")
					{
						_bodyDieAnimators.Add(animator);
					}
				}
			}
			Collider2D collider = child.GetComponent<Collider2D>();
			if (collider != null)
			{
				_bodyColliders.Add(collider);
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void getBackgroud()
	{
		int childCount = _transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child = _transform.GetChild(i);
			if (child.gameObject.name == "Background")
			{
				_bgTransforms.Add(child);
				// Backgrounds are switched on during the scan so they show even if they started
				// inactive; setBg later hides or shows them.
				child.gameObject.SetActive(true);
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void initFish()
	{
		// Runs on every enable, so a reused fish gets its hit areas and background back and leaves
		// the death state: _HP stays 1, above the "die" threshold.
		setHp(_HP);
		initCollider2D(true);
		setBg(true);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnEnable()
	{
		this.initFish();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	[Beebyte.Obfuscator.SkipRename]
	public void onDead()
	{
		// HP 0 makes die true, then hit areas and backgrounds go off; initFish on the next enable
		// reverses all three.
		setHp(0);
		initCollider2D(false);
		setBg(false);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void onReadyDead()
	{
		// Only the hit areas go off here; animation and backgrounds stay as they are until onDead.
		this.initCollider2D(false);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void initCollider2D(bool flag)
	{
		int count = _bodyColliders.Count;
		for (int i = 0; i < count; i++)
		{
			Collider2D collider = _bodyColliders[i];
			// This also skips colliders destroyed after the scan, since destroyed Unity objects
			// compare equal to null.
			if (collider != null)
			{
				collider.enabled = flag;
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void setHp(int hp)
	{
		int count = _bodyHPAnimators.Count;
		for (int i = 0; i < count; i++)
		{
			Animator animator = _bodyHPAnimators[i];
			if (animator != null)
			{
				animator.SetInteger("HP", hp);
			}
		}
		count = _bodyDieAnimators.Count;
		for (int i = 0; i < count; i++)
		{
			Animator animator = _bodyDieAnimators[i];
			if (animator != null)
			{
				// Example: setHp(0) sets die to true, while setHp(1) or anything higher sets it to
				// false.
				animator.SetBool("die", hp < 1);
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void setBg(bool flag)
	{
		int count = _bgTransforms.Count;
		for (int i = 0; i < count; i++)
		{
			Transform bg = _bgTransforms[i];
			if (bg != null)
			{
				bg.gameObject.SetActive(flag);
			}
		}
	}
}
