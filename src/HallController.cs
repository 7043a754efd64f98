/*
 * Drives the hall scene: awake finds the coin icon, sets the game scene as the next scene and
 * registers hall data, while start and destroy tell the manager that the hall was entered or left.
 */
using UnityEngine;
using QWLib;
using QWData;

/// <summary>
/// 大厅的控制器
/// </summary>
public class HallController : ControllerBase<HallController>
{
    protected override void onAwake()
    {
        _coinTrans = _transform.FindChild("MainPanel/TopPanel/TopList/GoldCoin/icon");
		
        _nextScene = SCENE.GAME;

        DataCenter.Instance.AddModule<DataHall>();

        base.onAwake();
    }

    protected override void onStart()
    {
        // Leftover message and wait popups are hidden before the base start runs.
        MessageNotify.Instance.hide();
        WaitWindow.Instance.hide();

        base.onStart();

		Singleton<Manager>.Instance.MgrFunc.OnEnterHall();
      
    }

    protected override void onDestroy()
    {
        base.onDestroy();

		Singleton<Manager>.Instance.MgrFunc.OnLeaveHall();
    }
}
