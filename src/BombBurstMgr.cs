/*
 * Bomb effect manager whose only change is pointing _resPath at the bomb burst prefab folder.
 */
using System.Runtime.CompilerServices;




/// <summary>
/// 炸弹相关特效管理器
/// </summary>
public class BombBurstMgr : BaseEffectMgr, IBombBurstMgr
{

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/BombBurst/";
    }
}
