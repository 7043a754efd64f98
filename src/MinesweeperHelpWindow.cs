/*
 * Help page that only forwards its init, listener and start hooks to WindowBase.
 */
using UnityEngine.UI;
using QWData;
using QWLib;

/// <summary>
/// 扫雷帮助页面
/// </summary>
public class MinesweeperHelpWindow : WindowBase
{
    protected override void OnInitView()
    {
        base.OnInitView();
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
