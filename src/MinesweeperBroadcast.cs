/*
 * Scrolls winner names from DataMinesweeper.StepNameList across a masked strip, one at a time. A
 * detail event starts Play, which dequeues a name, takes a pooled MinesweeperWinnerItem placed
 * under the mask at its right edge, waits briefly, then tweens it left past the mask's left edge.
 * When the tween ends the item goes back to the pool and Play runs again. An empty queue or a
 * missing item retries after one second, so once started the loop keeps polling.
 */
using DG.Tweening;
using QWData;
using QWLib;
using System;
using System.Collections;
using UnityEngine;
public class MinesweeperBroadcast : QWMonoBehaviour
{
	private RectTransform _normalMask;

	private Vector2 _normalSizeDelta;

	private float tweenTime;

	protected override void OnInitView()
	{
		base.OnInitView();
		// Seconds for one crossing; longer names travel farther in the same time, so they move
		// faster.
		this.tweenTime = 12f;
		this._normalMask = base.transform.FindChild("Mask").GetComponent<RectTransform>();
		this._normalSizeDelta = this._normalMask.sizeDelta;
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		base.Register(Event_Minesweeper.RecvOpActiDetial, new OnEventFunc(this.RecvOpActiDetial));
	}

	private void RecvOpActiNotice(int nEvent, object param)
	{
		MineswweperNoticeType mineswweperNoticeType = (MineswweperNoticeType)param;
		if (mineswweperNoticeType == MineswweperNoticeType.StepMinesweeperForAll)
		{
			this.Play();
		}
	}

	private void RecvOpActiDetial(int nEvent, object param)
	{
		this.Play();
	}

	protected override void onStart()
	{
		base.onStart();
	}

	private void Play()
	{
		if (DataModule<DataMinesweeper>.Instance.StepNameList.Count <= 0)
		{
			this.DelayPlay();
			return;
		}
		string name = DataModule<DataMinesweeper>.Instance.StepNameList.Dequeue();
		MinesweeperWinnerItem item = this.GetBroadcastItem();
		if (Extension.IsNullOrDestroyed(item))
		{
			this.DelayPlay();
			return;
		}
		item.SetName(name);
		base.StartCoroutine(this.DelayGetItemLength(item));
	}

	private IEnumerator DelayGetItemLength(MinesweeperWinnerItem item)
	{
		yield return new WaitForSeconds(0.2f);
		// With a 600-wide mask the item starts at x 300; with an ItemLength of 200 the target is
		// -300 - 200 = -500, leaving the item fully past the left edge. ItemLength is read 0.2
		// seconds after SetName.
		Vector3 pos = new Vector3(-this._normalSizeDelta.x / 2f - item.ItemLength(), 0f, 0f);
		this.PlayAnimation(item, pos);
	}

	private void PlayAnimation(BroadcastItemBase item, Vector3 pos)
	{
		Sequence sequence = DOTween.Sequence();
		// SetUpdate(true) runs the tween on unscaled time, so it still plays while Time.timeScale
		// is zero.
		sequence.Append(item.transform.DOLocalMove(pos, this.tweenTime, false).SetUpdate(true).SetEase(Ease.Linear).OnComplete(delegate
		{
			if (!Extension.IsNullOrDestroyed(item))
			{
				this.OnComplete(item.gameObject);
			}
		}));
	}

	private MinesweeperWinnerItem GetBroadcastItem()
	{
		MinesweeperWinnerItem minesweeperWinnerItem = null;
		Vector3 pos = new Vector3(this._normalSizeDelta.x / 2f, 0f, 0f);
		GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/MinesweeperWinnerItem", 20u);
		UITools.addChild(this._normalMask.transform, gameObject, true);
		minesweeperWinnerItem = gameObject.GetComponent<MinesweeperWinnerItem>();
		if (minesweeperWinnerItem == null)
		{
			minesweeperWinnerItem = gameObject.AddComponent<MinesweeperWinnerItem>();
		}
		minesweeperWinnerItem.InitPos(pos);
		gameObject.SetActive(true);
		return minesweeperWinnerItem;
	}

	private void OnComplete(GameObject obj)
	{
		if (obj != null)
		{
			obj.SetActive(false);
			MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(obj, 0f);
			this.Play();
		}
	}

	private void DelayPlay()
	{
		base.StartCoroutine(this.RePlay());
	}

	private IEnumerator RePlay()
	{
		yield return new WaitForSeconds(1f);
		this.Play();
	}
}
