/*
 * Finds the child named "SceneChangeBgEffect" once in onAwake and forwards playEffect sprites to
 * it.
 */
using QWLib;
using System.Runtime.CompilerServices;
using UnityEngine;

public class SceneChangeBgEffectMgr : BaseEffectMgr, ISceneChangeBgEffectMgr, IBaseEffectMgr
{
    private SceneChangeBgEffect effect;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SceneChangeBgEffectMgr()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        effect = UITools.findChild<SceneChangeBgEffect>(_transform, "SceneChangeBgEffect", false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void playEffect(Sprite sprite)
    {
        // The lookup happens only in onAwake, so a child added later is never used and calls do
        // nothing.
        if (effect == null)
        {
            return;
        }
        effect.play(sprite);
    }
}
