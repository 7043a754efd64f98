/*
 * Coin fly effects, played by score and gun level or by a row and column. SetPrefab may replace
 * the prefab name through its ref argument.
 */
using UnityEngine;


public interface IGameCoinEffectMgr : IBaseEffectMgr
{
    void SetPrefab(uint uin, ref string prefab);
    void playEffect(Vector3 from, Vector3 to, int score, int gunLevel, string prefab);
    void PlayEffectByRowAndCol(Vector3 from, Vector3 to, int col, int row, string prefab);
}
