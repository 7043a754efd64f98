/*
 * Draws a two-point line from one position to another and moves the child light point to its end;
 * onAwake must find both before play runs.
 */
using UnityEngine;
using DG.Tweening;

public class TypeBombEffect : BaseEffect {
	private LineRenderer lineRenderer;
	
	private Transform target;
	
	protected override void onAwake() {
		target = transform.FindChild("Body/LightPoint");
		lineRenderer = GetComponentInChildren<LineRenderer>();
	}
	
	public override void play(Vector3 from, Vector3 to, object parm = null)
	{
		base.play(from, to, parm);
		
		target.position = to;
		lineRenderer.SetPositions(new Vector3[]{from, to});
	}
}
