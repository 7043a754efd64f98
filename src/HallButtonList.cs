/*
 * Builds and maintains the set of buttons under this object: it gathers every QWButton, hides them
 * all, and files them by GameObject name into one dictionary for MainButton instances and another
 * for plain QWButton instances. onStart then looks each known name up, shows it or keeps it hidden
 * according to a DataSwitch flag, and gives it either a click action or a window type to open,
 * with an optional red-dot receiver. Activity buttons are rechecked whenever the operational
 * activity list arrives. A few buttons register extra event handlers only when first shown, to
 * follow later status changes. OnInitView must run before onStart, because every init call reads
 * the dictionaries it fills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QWLib;
using QWData;
using UnityEngine.UI;

public class HallButtonList : QWMonoBehaviour
{
    #region Function: InitData
    /// <summary>
    /// Keyed by GameObject name and filled only in OnInitView; if two buttons share a name, the
    /// later one in the child list overwrites the earlier.
    /// </summary>
    private Dictionary<string, MainButton> _mainButtonList = new Dictionary<string, MainButton>();
    /// <summary>
    /// Holds every collected button that is not a MainButton, so a name is found in exactly one of
    /// the two dictionaries, and the other init method returns null for it.
    /// </summary>
    private Dictionary<string, QWButton> _qwButtonList = new Dictionary<string, QWButton>();
    private Transform _monthCardNotify;

    /// <summary>
    /// Assigned only when ShowNewUser passes both of its checks, in the same step that registers
    /// the two handlers that use it.
    /// </summary>
    private MainButton _btnNewUser;
    private MainButton _btnMonthCard;
    /// <summary>
    /// Stays null unless ShowIdentificationBtn passes both gates; OnIdentificationStatusChange
    /// checks for this before using it.
    /// </summary>
    private QWButton _btnIdentification;
    private QWButton _btnActivity;

    /// <summary>
    /// The "Time" child text of the recharge fund button, set to empty when that button is set up.
    /// </summary>
    private QWText _txtRechargeFundTime;

    protected override void OnInitView()
    {
        base.OnInitView();
        // Passing true also collects buttons whose objects are currently inactive, so buttons that
        // start hidden in the hierarchy still get entries.
        var btnArray = _gameObject.GetComponentsInChildren<QWButton>(true);
        for (int i = 0; i < btnArray.Length; ++i)
        {
            // Every button starts hidden; only those that a later init call enables become
            // visible, so a name with no init call stays hidden.
            btnArray[i].gameObject.SetActive(false);
            if (btnArray[i] is MainButton)
            {
                var mainButton = btnArray[i] as MainButton;
                if (!mainButton.IsNullOrDestroyed())
                {
                    _mainButtonList[btnArray[i].gameObject.name] = mainButton;
                }
            }
            else
            {
                _qwButtonList[btnArray[i].gameObject.name] = btnArray[i];
            }
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        // The activity list can arrive after onStart has run, so the activity buttons are
        // evaluated again each time it is received.
        Register(Event_OpActivity.RecvOpActiList, OnRecvOpActiList);
    }

    private void OnRecvOpActiList(int id, object param)
    {
        ShowOpActivityBtn();
    }

    /// <summary>
    /// Runs from onStart and on every activity-list event; each helper acts only when its manager
    /// reports the activity open or existing.
    /// </summary>
    private void ShowOpActivityBtn()
    {
        ShowBoCake();
        ShowTurntableV2();
        ShowCheckInGame();
        ShowPrizePoolWar();
        ShowDailyTask();
        ShowGoldCalling();
    }
    #endregion

    #region Event
    #region Function: Start
    /// <summary>
    /// Fixed buttons are configured first, then activity buttons, and InitFinish comes last so its
    /// broadcast and red-dot request follow all visibility changes and receiver creation.
    /// </summary>
    protected override void onStart()
    {
        base.onStart();

        // 排行榜
        initQWButton("btnRank", OnBtnRankClick, SwitchDefine.RANK_BUTTON);

        // 设置
        initMainButton<SettingWindow>("btnSetting");

        // 帮助
        initMainButton<HelpWindow>("btnHelp");

        // 实名认证
        ShowIdentificationBtn();

        // 新手礼包
        ShowNewUser();

        initMainButton<NoticeWindow>("btnNotice", SwitchDefine.NOTICE);

        // 一键开始
        initQWButton("btnStart", onQuickStart, SwitchDefine.None);

        initQWButton("btnService", onService, SwitchDefine.SERVICE_BUTTON);

        // Opens MarketWindow with no extra argument and records a tracking event; the prize and
        // exchange buttons open the same window with DiamondType.Coupon and DiamondType.Diamond.
        initMainButton("btnShop", () =>
        {
            WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true);
            TrackEventManager.Instance.TrackEventSimple(TrackEventID.ID_9010004);
        });

        initMainButton(
            "btnPrize",
            () =>
            {
                WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, DiamondType.Coupon);
            },
            SwitchDefine.TICKET_EXCHANGE);

        initMainButton<BackpackWindow>("btnBag", SwitchDefine.BAG_BUTTON);

        initMainButton<TorpedoWindow>("btnBarbette", SwitchDefine.TORPEDO);

        initMainButton<DriftBottleWindow>("btnDriftBottle", SwitchDefine.DRIFT_BOTTLE);

        // 邮件
        initMainButton<MailWindow2>("btnMail", SwitchDefine.MAIL_BUTTON, RedDotType.MailButton, RedDotGroup.Mail);

        initMainButton<DailyPackageWindow>("btnDailyPackage", SwitchDefine.DAILY_PACKAGE);

        // 充值
        initMainButton(
            "btnExchange",
            () =>
            {
                WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, DiamondType.Diamond);
                TrackEventManager.Instance.TrackEventSimple(TrackEventID.ID_9010005);
            },
            SwitchDefine.DIAMOND_EXCHANGE);

        //充值基金
        ShowRechargeFund();

        ShowSuggest();

        ShowOpActivityBtn();

        InitFinish();
    }

    /// <summary>
    /// Tells listeners the button layout changed, then asks for red-dot info once every red-dot
    /// receiver has been created by the init calls above.
    /// </summary>
    private void InitFinish()
    {
        EventSystem.SendEvent(Event_UI.OnButtonActiveChange);
        ManagerBase<RedDotManager, IRedDotManager>.Instance.ReqRedDotInfo();
    }

    /// <summary>
    /// Returns null when the name was not collected as a plain QWButton. With flag None the button
    /// is always shown; otherwise the switch decides, e.g. btnStart (None) is shown, while btnRank
    /// is shown only if RANK_BUTTON is on. A destroyed button is returned unchanged.
    /// </summary>
    private QWButton initQWButton(string name, Action func = null, SwitchDefine flag = SwitchDefine.None)
    {
        if (!_qwButtonList.ContainsKey(name))
        {
            return null;
        }
        bool active = false;
        if (flag == SwitchDefine.None)
        {
            active = true;
        }
        else
        {
            active = DataSwitch.Instance.SwitchFlag(flag, false);
        }
        var btn = _qwButtonList[name];

        if (btn.IsNullOrDestroyed())
            return btn;

        btn.onClickFunc = func;
        btn.gameObject.SetActive(active);

        return btn;
    }

    /// <summary>
    /// The button is active unless a flag is given and its switch is off; instead of a click
    /// action, initPanel&lt;T&gt; ties it to window type T. When dotType is not None, a red-dot
    /// receiver is created on the button's transform in the given group.
    /// </summary>
    private MainButton initMainButton<T>(
        string name,
        SwitchDefine flag = SwitchDefine.None,
        RedDotType dotType = RedDotType.None,
        RedDotGroup group = RedDotGroup.Default
        ) where T : WindowBase
    {
        if (!_mainButtonList.ContainsKey(name))
        {
            return null;
        }
        bool active = true;
        if (flag != SwitchDefine.None && !DataSwitch.Instance.SwitchFlag(flag, false))
        {
            active = false;
        }
        MainButton btn = _mainButtonList[name];
        btn.gameObject.SetActive(active);
        btn.initPanel<T>();
        if (dotType != RedDotType.None)
        {
            var recver = ManagerBase<RedDotManager, IRedDotManager>.Instance.CreateRecver(
                dotType,
                btn.transform,
                group
                );
            if (!recver.IsNullOrDestroyed())
            {
            }
        }

        return btn;
    }

    /// <summary>
    /// Uses the same visibility and red-dot rules as the generic overload, but assigns a click
    /// action instead of a window type, for buttons that need arguments or extra steps on click.
    /// </summary>
    private MainButton initMainButton(
        string name,
        Action func,
        SwitchDefine flag = SwitchDefine.None,
        RedDotType dotType = RedDotType.None,
        RedDotGroup group = RedDotGroup.Default
        )
    {
        if (!_mainButtonList.ContainsKey(name))
        {
            return null;
        }
        bool active = true;
        if (flag != SwitchDefine.None && !DataSwitch.Instance.SwitchFlag(flag, false))
        {
            active = false;
        }
        MainButton btn = _mainButtonList[name];
        btn.gameObject.SetActive(active);
        btn.onClickFunc = func;
        if (dotType != RedDotType.None)
        {
            var recver = ManagerBase<RedDotManager, IRedDotManager>.Instance.CreateRecver(
                dotType,
                btn.transform,
                group
                );
            if (!recver.IsNullOrDestroyed())
            {
            }
        }

        return btn;
    }

    private void OnBtnRankClick()
    {
        // Unlike the market buttons, passes an explicit null as the extra window argument.
        WindowManager.AddWindow<RankV2Window>(CreateWinMode.CloseCurWin, true, true, null);
    }

    private void onQuickStart()
    {
        MonoManagerBase<JoinGameManager, IJoinGameManager>.Instance.fastJoinGame();
    }

    private void onService()
    {
        ManagerBase<ServiceManager, IServiceManager>.Instance.OpenService();
    }
    #endregion
    #region Function: Event

    private void OnBtnFishingClick()
    {
        MonoManagerBase<H5GameManager, IH5GameManager>.Instance.ReqFishingCond();
    }
    #endregion

    /// <summary>
    /// Both the REAL_NAME switch and the data flag must pass; otherwise the button keeps the hidden
    /// state from OnInitView and no status listener is registered.
    /// </summary>
    private void ShowIdentificationBtn()
    {
        if (!DataSwitch.Instance.SwitchFlag(SwitchDefine.REAL_NAME, false))
        {
            return;
        }

        if (!DataModule<DataRealName>.Instance.ShowIdentificationBtn)
        {
            return;
        }

        // Passes None because the switch was already checked above, so the button is shown
        // unconditionally here.
        _btnIdentification = initQWButton ( "btnIdentification" , onShowRealName , SwitchDefine.None );
        Register ( Event_UI.OnIdentificationStatusChange , OnIdentificationStatusChange );
    }

    private void onShowRealName()
    {
        WindowManager.AddWindow<UserInfoWindow>(
            CreateWinMode.CloseCurWin,
            true,
            true,
            UserInfoWindow.SelectedAccountToggleType.RealName
            );
    }

    /// <summary>
    /// Recomputes visibility: true only when the REAL_NAME switch is on and ShowIdentificationBtn
    /// is set. For example, with the switch on and the flag turning false, a visible button is
    /// hidden and OnButtonActiveChange is sent with it as the parameter.
    /// </summary>
    private void OnIdentificationStatusChange(int id, object param)
    {
        if (_btnIdentification.IsNullOrDestroyed())
        {
            return;
        }

        bool active = false;
        if (!DataSwitch.Instance.SwitchFlag(SwitchDefine.REAL_NAME, false))
        {
            active = false;
        }
        else if (DataModule<DataRealName>.Instance.ShowIdentificationBtn)
        {
            active = true;
        }

        // activeInHierarchy also reflects parent objects, so while a parent is hidden a true
        // result still takes this branch and sends the event.
        if (_btnIdentification.gameObject.activeInHierarchy != active)
        {
            _btnIdentification.gameObject.SetActive(active);
            EventSystem.SendEvent(Event_UI.OnButtonActiveChange, _btnIdentification);
        }
    }

    /// <summary>
    /// Like the identification button, this one is set up only when both the NOVICEPACKS_V2 switch
    /// and isNewUser pass at start.
    /// </summary>
    private void ShowNewUser()
    {
        if (!DataSwitch.Instance.SwitchFlag(SwitchDefine.NOVICEPACKS_V2, false))
        {
            return;
        }

        if (!DataModule<DataUser>.Instance.UserGiftInfo.isNewUser)
        {
            return;
        }

        // The switch check inside initMainButton repeats the one above, so the button is shown
        // here.
        _btnNewUser = initMainButton<FirstRechargeWindow>("btnNewUser_V2", SwitchDefine.NOVICEPACKS_V2);
        Register(Event_UI.recvNewUserGiftInfo, OnRecvNewUserGiftInfo);
        Register(Event_UI.NotifyFirstRechargeSuccess, OnFirstRechargeSuccess);
    }

    /// <summary>
    /// While the switch is on, visibility follows isNewUser and the change is broadcast; with the
    /// switch off the button is left as it is.
    /// </summary>
    private void OnRecvNewUserGiftInfo(int id, object param)
    {
        if(DataSwitch.Instance.SwitchFlag(SwitchDefine.NOVICEPACKS_V2, false))
        {
            _btnNewUser.gameObject.SetActive(DataModule<DataUser>.Instance.UserGiftInfo.isNewUser);
            EventSystem.SendEvent(Event_UI.OnButtonActiveChange, _btnNewUser);
        }
    }

    /// <summary>
    /// Hides the button without sending OnButtonActiveChange, unlike the gift-info handler.
    /// </summary>
    private void OnFirstRechargeSuccess(int id, object param)
    {
        _btnNewUser.gameObject.SetActive(false);
    }

    private void ShowRechargeFund()
    {
        // 充值基金按钮
        if (!DataSwitch.Instance.SwitchFlag(SwitchDefine.RECHARGE_FUND, false))
        {
            return;
        }

        // Set up with its own red-dot type and group; the fund list is requested from the manager
        // only after this setup.
        MainButton rechargeButton = initMainButton<RechargeFundWindow>("btnRechargeFund", SwitchDefine.RECHARGE_FUND, RedDotType.RechargeFund, RedDotGroup.RechargeFund);
        // The text is looked up beneath the button returned by initMainButton.
        _txtRechargeFundTime = UITools.findChild<QWText>(rechargeButton.transform, "Time", false);
        _txtRechargeFundTime.text = string.Empty;

        // 请求基金活动列表
        MonoManagerBase<RechargeFundManager, IRechargeFundManager>.Instance.ReqRechargeFundList();
    }

    /// <summary>
    /// The button is configured only when the manager reports the activity open; it also needs
    /// BOCAKE on to be visible.
    /// </summary>
    private void ShowBoCake()
    {
        if (MonoManagerBase<BoCakeManager, IBoCakeManager>.Instance.IsBoCakeOpen())
        {
            initMainButton<BoCakeWindow>("btnBoCake", SwitchDefine.BOCAKE, RedDotType.BoCakeActivity, RedDotGroup.Activity);
        }
    }

    /// <summary>
    /// The click action reads the activity status at click time, not at setup. For ended or shelved
    /// activities it clears the Turnplate2 red dot locally, asks the server to store that red-dot
    /// status, and shows a message; any other status opens the window.
    /// </summary>
    private void ShowTurntableV2()
    {
        if (ActivityMgrBase<LoginTurntableV2Manager, ILoginTurntableV2Manager>.Instance.IsActivityExits())
        {
            initMainButton("btnTurntableV2", () =>
            {
                switch (DataActivityBase<DataLoginTurntableV2>.Instance.opActivityInfoModel.Status)
                {
                    case OpActivityStatusType.ActivityEnds:
                        ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.Turnplate2, false, 0, RedDotGroup.Activity);
                        ManagerBase<RedDotManager, IRedDotManager>.Instance.ReqSetRedDotStatus(2, (int)RedDotType.Turnplate2, 0, 0);
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500005));
                        break;
                    case OpActivityStatusType.Shelf:
                        ManagerBase<RedDotManager, IRedDotManager>.Instance.SendEvent(RedDotType.Turnplate2, false, 0, RedDotGroup.Activity);
                        ManagerBase<RedDotManager, IRedDotManager>.Instance.ReqSetRedDotStatus(2, (int)RedDotType.Turnplate2, 0, 0);
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500004));
                        break;
                    default:
                        {
                            WindowManager.AddWindow<LoginTurntableV2Window>(CreateWinMode.CloseCurWin, true, true, null);
                            break;
                        }
                }
            }, 
            SwitchDefine.TURNTABLE,
            RedDotType.Turnplate2,
            RedDotGroup.Activity);
        }
    }

    /// <summary>
    /// Same pattern as ShowBoCake: configured only when open, with a red dot in the Activity group.
    /// </summary>
    private void ShowCheckInGame()
    {
        if (MonoManagerBase<CheckInGameManager, ICheckInGameManager>.Instance.IsCheckInGameOpen())
        {
            initMainButton<CheckInGameWindow>("btnCheckInGame", SwitchDefine.CHECKINGAME, RedDotType.CheckInGameButton, RedDotGroup.Activity);
        }
    }

    /// <summary>
    /// Shown whenever the SUGGEST switch is on, with no activity check.
    /// </summary>
    private void ShowSuggest()
    {
        initMainButton<BugWindow>("btnBug", SwitchDefine.SUGGEST);
    }

    /// <summary>
    /// Opens the window with no extra argument; the red dot uses JackpotWarButton in the Activity
    /// group.
    /// </summary>
    private void ShowPrizePoolWar()
    {
        if (MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.IsPrizePoolWarOpen())
        {
            initMainButton(
                "btnPrizePoolWar",
                () =>
                {
                    WindowManager.AddWindow<PrizePoolWarWindow>(CreateWinMode.CloseCurWin, true, true);
                },
                SwitchDefine.PRIZE_POOL_WAR,
                RedDotType.JackpotWarButton,
                RedDotGroup.Activity);
        }
    }

    /// <summary>
    /// Same status branching as the turntable button, but it creates no red-dot receiver and clears
    /// no red dot when ended or shelved.
    /// </summary>
    private void ShowGoldCalling() 
    {
        if (ActivityMgrBase<GoldCallingManager, IGoldCallingManager>.Instance.IsActivityExits())
        {
            initMainButton("btnGoldCalling", 
                () =>
                {
                    switch (DataActivityBase<DataGoldCalling>.Instance.opActivityInfoModel.Status)
                    {
                        case OpActivityStatusType.ActivityEnds:
                            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500005));
                            break;
                        case OpActivityStatusType.Shelf:
                            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500004));
                            break;
                        default:
                            {
                                WindowManager.AddWindow<GoldCallingWindow>(CreateWinMode.CloseCurWin, true, true, null);
                                break;
                            }
                    }
                },
                SwitchDefine.GOLD_CALLING);
        }
    }

    /// <summary>
    /// Shown only when the activity exists and DAILY_TASK_2 is on, with a DailyTask2 red dot in the
    /// Activity group.
    /// </summary>
    private void ShowDailyTask() 
    {
        if (ActivityMgrBase<DailyTaskRevisionManager, IDailyTaskRevisionManager>.Instance.IsActivityExits()) 
        {
            initMainButton<DailyTaskRevisionWindow>("btnDailyTaskRevision", SwitchDefine.DAILY_TASK_2, RedDotType.DailyTask2, RedDotGroup.Activity);
        }   
    }
    #endregion
}
