/*
 * Runs a queue of startup windows shown one at a time when the player enters the hall. Keys
 * registered with AddStartWindow are copied into a working queue on login. Entering the hall
 * prunes entries that do not apply, subscribes to the window manager's close event and shows the
 * first entry that actually displays. Each close event removes the closed window and, unless
 * another window is chained, shows the next entry. The queue is released and the close handler
 * unsubscribed once it runs empty or the game is left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QWData;

public class StartWindowMgr : QWLib.ManagerBase<StartWindowMgr, IStartWindowMgr>, IStartWindowMgr
{
    public static readonly string FISHSCROE;
    public static readonly string RECHARGE;
    public static readonly string NOVICE_REWARD;
    public static readonly string TURN_TABLE;
    public static readonly string VISITOR_TIPS;
    /// <summary>
    /// Registration order of window keys, kept across sessions; it is only copied, never consumed
    /// directly.
    /// </summary>
    private List<string> _hallStartList = new List<string>();
    /// <summary>
    /// Working queue for the current hall visit, rebuilt from _hallStartList on each login and set
    /// to null by ReleaseHall.
    /// </summary>
    private List<string> _hallStartListCopy;
    /// <summary>
    /// Optional switch gating per key; keys absent here are always allowed by SwitchShow.
    /// </summary>
    private Dictionary<string, SwitchDefine> _dictSwitch = new Dictionary<string, SwitchDefine>();

    /// <summary>
    /// The key is the type's full name from ToString, which CreateWindow later passes back to
    /// WindowManager. Duplicate keys are queued twice, and passing None leaves any earlier flag for
    /// that key in place.
    /// </summary>
    public void AddStartWindow<T>(SwitchDefine flag = SwitchDefine.None) where T : WindowBase
    {
        var name = typeof(T).ToString();
        _hallStartList.Add(name);
        if (flag != SwitchDefine.None)
        {
            _dictSwitch[name] = flag;
        }
    }

    public void AddStartWindow(string key, SwitchDefine flag = SwitchDefine.None)
    {
        _hallStartList.Add(key);
        if (flag != SwitchDefine.None)
        {
            _dictSwitch[key] = flag;
        }
    }

    /// <summary>
    /// Only edits the current session's queue, so it needs OnLogin to have created it; the
    /// registered list is untouched.
    /// </summary>
    public void RemoveStartWindow(string key)
    {
        _hallStartListCopy.Remove(key);
    }

    public override void OnLogin()
    {
        base.OnLogin();
        // Copying lets each login replay the full registered list even though the hall consumes
        // its queue.
        _hallStartListCopy = new List<string>(_hallStartList);
    }

    public override void OnEnterHall()
    {
        base.OnEnterHall();
        InitHall();
        // Without a prior login there is no queue, InitHall returns early, and nothing is shown.
        if (_hallStartListCopy != null)
        {
            ShowNextWindow();
        }
    }

    private void InitHall()
    {
        if (_hallStartListCopy == null || _hallStartListCopy.Count < 0)
        {
            return;
        }
        if (Extension.IsNullOrEmpty(DataAdNotify.Instance.bgUrl))
        {
            _hallStartListCopy.Remove(typeof(AdNotifyWindow).ToString());
        }
        if (!DataUser.Instance.isNewUser)
        {
            _hallStartListCopy.Remove(NOVICE_REWARD);
        }
        try
        {
            // Subscribing lets each window close advance the queue; a failure here is logged and
            // the queue still starts.
            QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.windowMgr.onCloseFunc += OnCloseWindow;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            
        }
    }

    private void ReleaseHall()
    {
        try
        {
            if (_hallStartListCopy != null)
            {
                _hallStartListCopy.Clear();
            }
            _hallStartListCopy = null;
            QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.curController.windowMgr.onCloseFunc -= OnCloseWindow;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public override void OnLeaveGame()
    {
        ReleaseHall();
        base.OnLeaveGame();
    }

    /// <summary>
    /// Each pass removes the head entry inside OnShowWindow, so the recursion ends after at most as
    /// many calls as there are entries; with three entries where only the third displays, it
    /// recurses twice and then waits for that window's close event.
    /// </summary>
    private void ShowNextWindow()
    {
        if (_hallStartListCopy != null)
        {
            if (_hallStartListCopy.Count > 0)
            {
                string window = _hallStartListCopy[0];
                if (OnShowWindow(window))
                {
                    return ;
                }
                //window为空或者未显示
                ShowNextWindow();
                return;
            }
            
        }
        // Reached when the queue is null or empty.
        ReleaseHall();
    }

    private bool SwitchShow(string name)
    {
        if (!_dictSwitch.ContainsKey(name))
        {
            return true;
        }
        return DataSwitch.Instance.SwitchFlag(_dictSwitch[name], false);
    }

    public void ClearList()
    {
        if (_hallStartListCopy != null)
        {
            _hallStartListCopy.Clear();
        }
    }

    /// <summary>
    /// True 已显示窗口 false 窗口为空或未显示
    /// </summary>
    /// <param name="window"></param>
    /// <returns></returns>
    private bool OnShowWindow(string window)
    {
        // Removing before any check means a key that fails to show is dropped, not retried.
        _hallStartListCopy.Remove(window);
        if (Extension.IsNullOrEmpty(window))
        {
            return false;
        }
        if (!SwitchShow(window))
        {
            return false;
        }
        if (window == FISHSCROE)
        {
            return ShowFishScore();
        }
        else if (window == RECHARGE)
        {
            if (DataSwitch.Instance.SwitchFlag(SwitchDefine.RECHARGE, false))//充值福利
            {
                return QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.GoChargeGuide();
            }
            if (DataSwitch.Instance.SwitchFlag(SwitchDefine.RECHARGE_ONCE, false))
            {
                // Limits the guide to once per calendar day: the stored short date string is
                // compared with today's, and today is saved before the guide is opened, so a
                // failed attempt still uses up the day.
                var date = QWLib.Utility.SettingTool.ReadString("RECHARGE_ONCE", string.Empty);
                var now = DateTime.Today;
                if (date != now.ToShortDateString())
                {
                    QWLib.Utility.SettingTool.Save("RECHARGE_ONCE", now.ToShortDateString());
                    return QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.GoChargeGuide();
                }
            }
            return false;
        }
        else if (window == NOVICE_REWARD)//新手
        {
            QWLib.MonoManagerBase<NovicePackageManager, QWLib.INovicePackageManager>.Instance.ShowNoviceReward();
            return true;
        }
        else if (window == TURN_TABLE)
        {
            if (!QWLib.ActivityMgrBase<QWLib.LoginTurntableV2Manager, QWLib.ILoginTurntableV2Manager>.Instance.IsActivityExits())
            {
                return false;
            }
            // Same once-per-day rule as RECHARGE_ONCE, under its own setting key.
            var date = QWLib.Utility.SettingTool.ReadString("TURN_TABLE", string.Empty);
            var today = DateTime.Today;
            if (date != today.ToShortDateString())
            {
                QWLib.Utility.SettingTool.Save("TURN_TABLE", today.ToShortDateString());
                return WindowManager.AddWindow<LoginTurntableV2Window>(CreateWinMode.CloseCurWin) != null;
            }
            return false;
        }
        else if (window == VISITOR_TIPS)
        {
            if (!QWLib.ManagerBase<QWLib.AccountManger, QWLib.IAccountManger>.Instance.CanBindMobile())
            {
                return false;
            }
            // Shows a notice whose confirm button opens the phone binding window; true is returned
            // without waiting for the player.
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, QWLib.LanguageManager.getValueEx(2013), () =>
            {
                WindowManager.AddWindow<BindPhoneWindow>(CreateWinMode.CloseCurWin);
            });
            MessageNotify.Instance.SetContextFit(true);
            MessageNotify.Instance.SetContentAlignment(TextAnchor.MiddleLeft);
            MessageNotify.Instance.showNotify(10100056, 10100057, true, true);
            return true;
        }
        // Any other key is treated as a window type name.
        return CreateWindow(window);
    }

    private bool CreateWindow(string window)
    {
        try
        {
            // A null or destroyed result, or an exception, counts as not shown, so ShowNextWindow
            // moves on to the next entry.
            var wind = WindowManager.AddWindow<WindowBase>(window, (string)null, CreateWinMode.CloseCurWin);
            if (Extension.IsNullOrDestroyed(wind))
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            return false;
        }
        return true;
    }

    private void OnCloseWindow(string curwind, string nextWindow)
    {
        Debug.Log("onCloseWIndow:" + curwind + ":" + nextWindow);
        // A close arriving after the queue was released only repeats the release and unsubscribe.
        if (Extension.IsNullOrDestroyed(_hallStartListCopy))
        {
            //已经退出大厅
            ReleaseHall();
            return;
        }
        if (!Extension.IsNullOrEmpty(curwind))
        {
            // Drops the closed window's key in case it is still queued, such as a window opened
            // elsewhere.
            _hallStartListCopy.Remove(curwind);
        }
        // When the closing window hands over to another one, the queue waits for that window's
        // close instead.
        if (Extension.IsNullOrEmpty(nextWindow))
        {
            ShowNextWindow();
        }
    }

    private bool ShowFishScore()
    {        
        // Returns true once the window is requested; the AddWindow result is not checked.
        if (DataModule<DataFishReward>.Instance.FishRewardTicketNum > 0)
        {
            WindowManager.AddWindow<FishRewardWindow>(CreateWinMode.CloseCurWin);
            return true;
        }
        return false;
    }

    static StartWindowMgr()
    {
        // Keys for entries handled by OnShowWindow itself rather than opened by type name.
        FISHSCROE = "fishscore";
        RECHARGE = "recharge";
        NOVICE_REWARD = "novice_reward";
        TURN_TABLE = "turn_table";
        VISITOR_TIPS = "visitor_tips";
    }
}
