/*
 * Reuses BtnListPanel unchanged: its onAwake override only calls the base version, so all the
 * button wiring is inherited.
 */
using QWLib;
using QWData;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

// 按钮列表
public class BtnListPanel_ShenHai : BtnListPanel
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BtnListPanel_ShenHai()
    : base()
    { }
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onAwake()
    {
        base.onAwake();
    }
}
