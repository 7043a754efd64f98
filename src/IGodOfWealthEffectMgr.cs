/*
 * God of wealth effect, which also receives the fish id alongside score and gun level.
 */
using UnityEngine;

public interface IGodOfWealthEffectMgr : IBaseEffectMgr
{
    void playEffect(Vector3 from, uint uin, int score, int gunLevel, string prefab, uint fishId);
}
