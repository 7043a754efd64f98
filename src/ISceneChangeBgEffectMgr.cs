/*
 * Scene change background effect played from a given sprite.
 */
using UnityEngine;

public interface ISceneChangeBgEffectMgr : IBaseEffectMgr
{
    void playEffect(Sprite sprite);
}
