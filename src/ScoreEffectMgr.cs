/*
 * Score-effect manager that assigns its own _resPath and runs each playEffect request through a
 * coroutine. StartCoroutine runs the coroutine up to its first yield, so the base playEffect
 * happens during the public call, and the coroutine ends one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;

public class ScoreEffectMgr : BaseEffectMgr,IScoreEffectMgr
{

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ScoreEffectMgr() : base()
    {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        // Set after base.onAwake, so it replaces any value the base assigns there.
        _resPath = "GameScene/ScoreEffect/";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void playEffect(Vector3 from, uint uin, int score, string prefab, bool isShowFishName)
    {
        StartCoroutine(createProc(from, uin, score, prefab,isShowFishName));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator createProc(Vector3 from, uint uin, int score, string prefab, bool isShowFishName)
    {
        // This calls the base implementation rather than the override above, so it does not loop
        // back into StartCoroutine.
        base.playEffect(from, uin, score, prefab, isShowFishName);
        yield return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void playEffect(Vector3 from, uint uin, int score, string prefab)
    {
        StartCoroutine(createProc(from, uin, score, prefab));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator createProc(Vector3 from, uint uin, int score, string prefab)
    {
        base.playEffect(from, uin, score, prefab);
        yield return null;
    }
}
