/*
 * Builds a type-bomb: one body at the given position, then for each listed position a further body
 * and a line joining it to the first. Positions go through the body's scaling, so the lines use
 * the bodies' placed positions.
 */
using DG.Tweening;
using LanvoVex;
using QWLib;
using QWPacket;
using System.Collections.Generic;
using UnityEngine;

public class TypeBombEffectMgr : BaseEffectMgr, ITypeBombEffectMgr
{
	protected override void onAwake() {
		base.onAwake();
		_resPath = "GameScene/TypeBombEffect/";
	}
	
	public void play(Vector3 position, List<Vector3> positionsList){
		TypeBombBodyEffect body = this.getEffect<TypeBombBodyEffect>("TypeBombBody");
		if(body == null)return;
		body.play(position);
		
		foreach(Vector3 effectPosition in positionsList){
			TypeBombBodyEffect typeBombBody = this.getEffect<TypeBombBodyEffect>("TypeBombBody");
			// A null from the pool stops the whole loop, leaving earlier pairs shown.
			if(typeBombBody == null)return;
			typeBombBody.play(effectPosition);
			
			TypeBombEffect typeBomb = this.getEffect<TypeBombEffect>("TypeBomb");
			if(typeBomb == null)return;
			// The line goes between the two bodies as they were placed, so it joins them.
			typeBomb.play(body.transform.position, typeBombBody.transform.position);
		}
	}
}
