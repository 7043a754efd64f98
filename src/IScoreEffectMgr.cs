/*
 * Score popup effect with a flag for showing the fish name.
 */
using UnityEngine;

public interface IScoreEffectMgr : IBaseEffectMgr
{
    void playEffect(Vector3 from, uint uin, int score, string prefab, bool isShowFishName);
}
