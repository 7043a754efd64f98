/*
 * Diamond fly effect between two points, carrying a count and a prefab.
 */
using UnityEngine;


public interface IGameDiamondEffectMgr : IBaseEffectMgr
{
    void PlayEffect(Vector3 from, Vector3 To, uint Num, string prefab);
}
