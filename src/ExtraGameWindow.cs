/*
 * Builds two lobby screens for extra games and the room items they list. ExtraGameWindow shows a
 * wait overlay on start and asks ExtraGameManager for the game list. When RecvExtraGameList fires,
 * it hides the overlay, drops entries whose switch is off, and places a pooled room item for each
 * remaining entry under the scroll content. Each room item keeps its ExtraGameInfo and turns a
 * join click into a function jump, an H5 launch or an error notice. ExtraGame2Window shows two
 * entry buttons only while their switch and manager both allow it, and checks again on each
 * RecvOpActiList event.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hub window with two entry buttons, each opening its own window.
/// </summary>
public class ExtraGame2Window : WindowBase {
    private QWButton _dailyTask;
    private QWButton _checkInGame;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtraGame2Window() {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView() {
        base.OnInitView();
        _dailyTask = _window.FindChild<QWButton>("ConsecutiveDays/Room_DailyTaskRevision");
        _checkInGame = _window.FindChild<QWButton>("ConsecutiveDays/Room_CheckInGame");
        // A button is visible only when its feature switch is on and its manager reports the
        // activity. OnRecvOpActiList repeats these exact expressions, so change both places
        // together.
        _dailyTask.gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.DAILY_TASK_2) && ActivityMgrBase<DailyTaskRevisionManager, IDailyTaskRevisionManager>.Instance.IsActivityExits());
        _checkInGame.gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.CHECKINGAME) && MonoManagerBase<CheckInGameManager, ICheckInGameManager>.Instance.IsCheckInGameOpen());
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddEventListeners() {
        base.AddEventListeners();
        // Uses the fields assigned in OnInitView, so OnInitView must run before this method or
        // these lines fail on null.
        _dailyTask.onClickFunc = new Action(OnBtnDailyTaskClick);
        _checkInGame.onClickFunc = OnBtnCheckInGameClick;
        // Runs the visibility checks again each time this event arrives, so the buttons follow the
        // current activity state.
        Register(Event_OpActivity.RecvOpActiList, OnRecvOpActiList);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnBtnDailyTaskClick() {
        // The button may still be showing from an earlier check. The click checks again and does
        // nothing if the activity no longer exists.
        if (!ActivityMgrBase<DailyTaskRevisionManager, IDailyTaskRevisionManager>.Instance.IsActivityExits()) {
            return;
        }
        
        WindowManager.AddWindow<DailyTaskRevisionWindow>(CreateWinMode.CloseCurWin);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnBtnCheckInGameClick() {
        // Checks again at click time, for the same reason as the daily task button.
        if (!MonoManagerBase<CheckInGameManager, ICheckInGameManager>.Instance.IsCheckInGameOpen()) {
            return;
        }
        
        WindowManager.AddWindow<CheckInGameWindow>(CreateWinMode.CloseCurWin);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRecvOpActiList(int nEvent, object param) {
        ((Component) _dailyTask).gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.DAILY_TASK_2) && ActivityMgrBase<DailyTaskRevisionManager, IDailyTaskRevisionManager>.Instance.IsActivityExits());
        ((Component) _checkInGame).gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.CHECKINGAME) && MonoManagerBase<CheckInGameManager, ICheckInGameManager>.Instance.IsCheckInGameOpen());
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onStart() {
        base.onStart();
    }
}

/// <summary>
/// Room item for ordinary games. Beyond the base behavior, it can replace its background image from
/// GameIcon.
/// </summary>
public class ExtraGameNormalRoomItem : ExtraGameRoomItemBase {
    private Image _bg;
    private QWText _name;
    private QWText _title;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtraGameNormalRoomItem() {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView() {
        base.OnInitView();
        _bg = _transform.FindChild<Image>("Bg");
        _name = _transform.FindChild<QWText>("Name");
        // These lookup strings must match the prefab's child names exactly, including their
        // spelling.
        _title = _transform.FindChild<QWText>("Tittle");
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetData(ExtraGameInfo data) {
        base.SetData(data);
        string gameIcon = data.GameIcon;
        if (!gameIcon.IsNullOrEmpty() && (gameIcon.Contains("http") || gameIcon.Contains("file://"))) {
            ImageEx.SetCdnImage(_bg, gameIcon);
        }
    }
}

/// <summary>
/// Shared base for room items. It stores the entry passed to SetData and handles the join button on
/// the item's own transform.
/// </summary>
public class ExtraGameRoomItemBase : QWMonoBehaviour {
    protected ExtraGameInfo _gameInfo;
    protected QWButton _joinBtn;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtraGameRoomItemBase() {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView() {
        base.OnInitView();
        _joinBtn = this._transform.GetComponent<QWButton>();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void SetData(ExtraGameInfo data) {
        _gameInfo = data;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddEventListeners() {
        base.AddEventListeners();
        // OnJoinBtnClick reads _gameInfo, so SetData must have been called before the first click.
        _joinBtn.onClickFunc = new Action(OnJoinBtnClick);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnJoinBtnClick() {
        // IsOpen equal to 0 blocks joining and shows a notice with a confirm button. Both texts
        // come from LanguageManager keys.
        if (_gameInfo.IsOpen == 0) {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2003));
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10270008));
            return;
        }
        
        // OpActivity and AppOther entries jump through FuncJumpManager using GameFunptr. H5
        // entries go to ExtraGameManager. Any other type only logs and shows an error notice.
        if (_gameInfo.GameType == GameTypeEnum.OpActivity || _gameInfo.GameType == GameTypeEnum.AppOther) {
            ManagerBase<FuncJumpManager, IFuncJumpManager>.Instance.FuncJump(_gameInfo.GameFunptr);
        } else if (_gameInfo.GameType == GameTypeEnum.H5) {
            MonoManagerBase<ExtraGameManager, IExtraGameManager>.Instance.EnterExtraGamePre(_gameInfo);
        } else {
            QWDebug.Info("��Ϸ���ʹ���");
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2003));
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500010));
        }
    }
}

/// <summary>
/// Uses the base behavior unchanged, so SetData only stores the entry and loads no image.
/// </summary>
public class ExtraGameSpecialRoomItem : ExtraGameRoomItemBase {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtraGameSpecialRoomItem() {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView() {
        base.OnInitView();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void SetData(ExtraGameInfo data) {
        base.SetData(data);
    }
}

public class ExtraGameWindow : WindowBase {
    private Transform _content;
    private ContentSizeFitter _fitter;
    /// <summary>
    /// Number of items created by the last ShowGame call. It decides the content fitter mode.
    /// </summary>
    private int _itemNum;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExtraGameWindow() {
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnInitView() {
        base.OnInitView();
        _content = _window.FindChild<Transform>("ConsecutiveDaysList/Viewport/Content");
        _fitter = ((Component) _content).GetComponent<ContentSizeFitter>();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddEventListeners() {
        base.AddEventListeners();
        Register(Event_ExtraGame.RecvExtraGameList, OnRecvExtraGameList);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRecvExtraGameList(int nEvent, object param) {
        // Hides the overlay before the null check, so it closes even when the payload is missing.
        WaitWindow.Instance.hide();
        if (param == null) {
            QWDebug.Error("OnRecvExtraGameList param is null");
            return;
        }
        
        List<ExtraGameInfo> extraGameList = (List<ExtraGameInfo>) param;
        ShowGame(extraGameList);
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onStart() {
        base.onStart();
        // The overlay stays up until OnRecvExtraGameList hides it.
        WaitWindow.Instance.show(60f);
        MonoManagerBase<ExtraGameManager, IExtraGameManager>.Instance.GetExtraGameList();
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ShowGame(List<ExtraGameInfo> extraGameList) {
        // Resets the count before counting, so the fitter mode reflects only this list.
        _itemNum = 0;
        if (extraGameList is null) {
            QWDebug.Error("ShowGame extraGameList is null");
            return;
        }
        
        foreach (ExtraGameInfo data in extraGameList) {
            // Entries whose GameSwitch flag is off are skipped and produce no item.
            bool isSwitchOn = DataModule<DataSwitch>.Instance.SwitchFlagInt((uint)data.GameSwitch);
            if (!isSwitchOn) {
                continue;
            }
            
            ExtraGameRoomItemBase item = CreatRoomItem(data);
            if (item != null) {
                _itemNum++;
                item.SetData(data);
            } else {
                // A null item comes from CreatRoomItem when an OpActivity entry has no running
                // activity.
                QWDebug.Info("Activity configuration error");
            }
        }
        
        // With four or more items, the content widens to its preferred width so the row can
        // scroll. With three or fewer, for example 3, the width is left to the layout.
        if (_itemNum > 3) {
            _fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        } else {
            _fitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
        }
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ExtraGameRoomItemBase CreatRoomItem(ExtraGameInfo data) {
        ExtraGameRoomItemBase item = null;
        if (data.GameType == GameTypeEnum.OpActivity) {
            // An OpActivity entry needs an activity whose Type equals GameId and whose Status is
            // OnActivity. Otherwise null is returned and no pooled object is taken.
            OpActivityInfoModel activity = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => (int)o.Type == data.GameId);
            if (Extension.IsNullOrDestroyed(activity) || activity.Status != OpActivityStatusType.OnActivity) {
                return item;
            }
        }
        
        // GameIds 20, 10001 and 10002 each load their own prefab with a special item. Every other
        // id uses the normal item prefab.
        if (data.GameId == 20) {
            // Takes the object from the pool and parents it under the content. It reuses an
            // existing item component before adding one, so a pooled object that already has one
            // does not get a second.
            GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/Room_MinesweeperItem", 20U);
            UITools.addChild(_content, gameObject, true);
            item = gameObject.GetComponent<ExtraGameSpecialRoomItem>();
            if (item == null) {
                item = gameObject.AddComponent<ExtraGameSpecialRoomItem>();
            }
            
            // Activated only after it has been parented and its component set up.
            gameObject.SetActive(true);
        } else if (data.GameId == 10001) {
            GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/Room_FishingItem", 20U);
            UITools.addChild(_content, gameObject, true);
            item = gameObject.GetComponent<ExtraGameSpecialRoomItem>();
            if (item == null) {
                item = gameObject.AddComponent<ExtraGameSpecialRoomItem>();
            }
            
            gameObject.SetActive(true);
        } else if (data.GameId == 10002) {
            GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/Room_FishingHegemonytItem", 20U);
            UITools.addChild(_content, gameObject, true);
            item = gameObject.GetComponent<ExtraGameSpecialRoomItem>();
            if (item == null) {
                item = gameObject.AddComponent<ExtraGameSpecialRoomItem>();
            }
            
            gameObject.SetActive(true);
        } else {
            // Default path: any GameId not listed above uses the normal prefab, whose item can
            // load a background from GameIcon.
            GameObject gameObject = MonoManagerBase<PoolManager, IPoolManager>.Instance.getGameObject("UIItem/Room_NormalItem", 20U);
            UITools.addChild(_content, gameObject, true);
            item = gameObject.GetComponent<ExtraGameNormalRoomItem>();
            if (item == null) {
                item = gameObject.AddComponent<ExtraGameNormalRoomItem>();
            }
            
            gameObject.SetActive(true);
        }
        
        return item;
    }
}
