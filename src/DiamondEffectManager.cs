/*
 * Passes each effect request unchanged to the game scene's diamond effect manager.
 */
using UnityEngine;
using QWLib;




public class DiamondEffectManager:MonoManagerBase<DiamondEffectManager,IDiamondEffectManager>,IDiamondEffectManager
{
	public void PlayEffect(Vector3 from, Vector3 to, uint num, string prefab)
	{
		GameSceneMgr.Instance.DiamondEffectMgr.PlayEffect(from, to, num, prefab);
	}
}
