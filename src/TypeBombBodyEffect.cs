/*
 * Places a body effect at a position scaled down by 72 on x and y.
 */
using DG.Tweening;
using UnityEngine;

public class TypeBombBodyEffect : BaseEffect {
	public override void play (Vector3 pos, object parm = null){
		base.play(pos, parm);
		
		pos.x = pos.x / 72f;
		pos.y = pos.y / 72f;
		transform.position = pos;
	}
}
