/*
 * Base effect contract: play from a point for a user's score, or between two points, each with a
 * prefab.
 */
using UnityEngine;


public interface IBaseEffectMgr
{
    void playEffect(Vector3 from, uint uin, int score, string prefab);
    void playEffect(Vector3 from, Vector3 to, string prefab);
}
