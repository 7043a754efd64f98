/*
 * Drives a two-tier prize pool window: it looks up its widgets once, routes four buttons to
 * sub-windows, and redraws itself when the detail or action events arrive. On start it fetches
 * recharge items into the shared data module and asks the manager for activity details. The reply
 * lands in OnRecvOpActiDetial, which copies the times, pool total and reward list out of
 * DataPrizePoolWar and restarts the per-second countdowns. When a countdown reaches zero it
 * requests details again, so each reply both ends the old timers and may begin new ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using QWLib;
using QWData;

public class PrizePoolWarWindow : WindowBase {
    private QWText _timeText;
    private QWText _currentPool;
    private QWButton _btnWinningList;
    private QWButton _btnExchange;
    private QWButton _btnHelp;
    private QWButton _btnChest;
    private UITable _table;
    private GameObject _explainView;
    private GameObject _winningListView;
    private UITable _numberTable;
    private PrizePoolWarToggleCell _lowerToggle;
    private PrizePoolWarToggleCell _higherToggle;
    /// <summary>
    /// Seconds left until the draw; it is set from the data module on each detail reply and lowered
    /// by one on each CountDown tick.
    /// </summary>
    private long _lotteryTime = 0;
    /// <summary>
    /// Seconds counted down only inside CountDown; once it is at zero or below, every further tick
    /// broadcasts RefreshButtonStatus.
    /// </summary>
    private long _stopTime = 0;
    /// <summary>
    /// Seconds until the next round; when it runs out, NextBeginCountDown asks for fresh details.
    /// </summary>
    private long _nextBeginTime = 0;
    private GameObject _prizeNumberText;
    private GameObject _countDown;
    protected override void OnInitView() {
        base.OnInitView();

        _timeText = _window.FindChild<QWText>("WinBack/NameBack/CountDown/TimeText");
        _currentPool = _window.FindChild<QWText>("WinBack/Pool/PoolGoldTotal");
        _btnWinningList = _window.FindChild<QWButton>("WinBack/Down/btnNameList");
        _btnExchange = _window.FindChild<QWButton>("WinBack/Down/btnExchangeAward");
        _btnHelp = _window.FindChild<QWButton>("WinBack/Down/btnHelp");
        _btnChest = _window.FindChild<QWButton>("WinBack/Down/btnChest");
        _table = _window.FindChild<UITable>("WinBack/TableList/Viewport/Content");
        _table.SetItemPrefab("UIItem/PrizePoolWarItem", "cell");
        _explainView = _window.FindChildObj("WinBack/Poolbg/ExplainView");
        _winningListView = _window.FindChildObj("WinBack/Poolbg/WinningListView");
        _numberTable = _window.FindChild<UITable>("WinBack/Poolbg/WinningListView/Viewport/Content");
        _numberTable.SetItemPrefab("UIItem/PrizePoolWarWinningItem", "cell");
        _lowerToggle = _window.FindChild<PrizePoolWarToggleCell>("WinBack/ToggGroup/ToggPrimary");
        _lowerToggle.SetTag(OpActivityType.PrizePoolWarLower);
        _higherToggle = _window.FindChild<PrizePoolWarToggleCell>("WinBack/ToggGroup/ToggSenior");
        _higherToggle.SetTag(OpActivityType.PrizePoolWarHigher);
        _prizeNumberText = _window.FindChildObj("WinBack/NameBack/PrizeNumberText");
        _countDown = _window.FindChildObj("WinBack/NameBack/CountDown");
        // The window starts with the explanation shown and the number list, prize number and
        // countdown hidden, until the first detail reply decides which of them belong on screen.
        _explainView.SetActive(true);
        _winningListView.SetActive(false);
        _prizeNumberText.SetActive(false);
        _countDown.SetActive(false);
        {
            // Each toggle gets its own tier's red dot, while the exchange and chest buttons each
            // carry two receivers, one per tier, so the same button can light up for either tier.
            var recver = RedDotManager.Instance.CreateRecver(RedDotType.JackpotWarPrimary, _lowerToggle.transform, RedDotGroup.Activity);
            var recver2 = RedDotManager.Instance.CreateRecver(RedDotType.JackpotWarAdvanced, _higherToggle.transform, RedDotGroup.Activity);
            var recver4 = RedDotManager.Instance.CreateRecver(RedDotType.JackpotWarAdvancedWin, _btnExchange.transform, RedDotGroup.Activity);
            var recver6 = RedDotManager.Instance.CreateRecver(RedDotType.JackpotWarAdvancedBox, _btnChest.transform, RedDotGroup.Activity);
            var recver3 = RedDotManager.Instance.CreateRecver(RedDotType.JackpotWarPrimaryWin, _btnExchange.transform, RedDotGroup.Activity);
            var recver5 = RedDotManager.Instance.CreateRecver(RedDotType.JackpotWarPrimaryBox, _btnChest.transform, RedDotGroup.Activity);
        }
    }

    protected override void AddEventListeners() {
        base.AddEventListeners();
        _btnWinningList.onClickFunc = OnBtnWinningListClick;
        _btnExchange.onClickFunc = OnBtnExchangeClick;
        _btnHelp.onClickFunc = OnBtnHelpClick;
        _btnChest.onClickFunc = OnBtnChestClick;
        // Both handlers read DataPrizePoolWar, so the data module must be filled before either
        // event fires.
        Register((Enum)Event_PrizePoolWar.RecvOpActiDetial, OnRecvOpActiDetial);
        Register((Enum)Event_PrizePoolWar.RecvOpActiDo, OnRecvOpActiDo);
    }

    void OnRecvOpActiDo(int nEvent, object param) {
        // An action reply only changes the pool total and the player's numbers, so the reward
        // table and the timers are left as they are.
        _currentPool.text = QWData.DataModule<DataPrizePoolWar>.Instance.CurrentPool.formateMoney(GlobalTool.FormateMoneyType.TypeChinessForShort);
        InitNumberTable();
    }

    void OnBtnChestClick() {
        WindowManager.AddSubWindow<PrizePoolWarBoxWindow>(true, true);
    }

    void OnBtnHelpClick() {
        WindowManager.AddSubWindow<PrizePoolWarHelpWindow>(true, true);
    }

    void OnBtnExchangeClick() {
        WindowManager.AddSubWindow<PrizePoolWarAwardWindow>(true, true);
    }

    void OnBtnWinningListClick() {
        WindowManager.AddSubWindow<PrizePoolWarNameWindow>(true, true);
    }

    void OnRecvOpActiDetial(int nEvent, object param) {
        // Only the lower tier uses the primary red dots, and any other activity type falls to the
        // advanced ones. Each dot is re-sent with its stored show flag, or switched off when no
        // item exists.
        if(QWData.DataModule<DataPrizePoolWar>.Instance.opActivityType == OpActivityType.PrizePoolWarLower){
            var itemPri = RedDotManager.Instance.GetDataItem(RedDotType.JackpotWarPrimaryWin, RedDotGroup.Activity);
            var item = RedDotManager.Instance.GetDataItem(RedDotType.JackpotWarPrimaryBox, RedDotGroup.Activity);
            if (itemPri != null) {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarPrimaryWin, itemPri.show, 0, RedDotGroup.Activity);
            }
            else {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarPrimaryWin, false, 0, RedDotGroup.Activity);
            }

            if (item != null) {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarPrimaryBox, item.show, 0, RedDotGroup.Activity);
            }
            else {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarPrimaryBox, false, 0, RedDotGroup.Activity);
            }
        }else {
            var item = RedDotManager.Instance.GetDataItem(RedDotType.JackpotWarAdvancedWin, RedDotGroup.Activity);
            var item2 = RedDotManager.Instance.GetDataItem(RedDotType.JackpotWarAdvancedBox, RedDotGroup.Activity);
            if (item != null) {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarAdvancedWin, item.show, 0, RedDotGroup.Activity);
            }
            else {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarAdvancedWin, false, 0, RedDotGroup.Activity);
            }

            if (item2 != null) {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarAdvancedBox, item2.show, 0, RedDotGroup.Activity);
            }
            else {
                RedDotManager.Instance.SendEvent(RedDotType.JackpotWarAdvancedBox, false, 0, RedDotGroup.Activity);
            }

        }
        _btnHelp.SetEnable(true, true);
        _btnWinningList.SetEnable(true, true);
        _btnExchange.SetEnable(true, true);
        _btnChest.SetEnable(true, true);

        // Timers from an earlier reply are stopped before new ones start; otherwise a second
        // InvokeRepeating would lower the same field twice per second.
        CancelInvoke("CountDown");
        CancelInvoke("NextBeginCountDown");
        // Clearing first makes the reward list replace the old rows rather than add to them.
        _table.Clear();
        _stopTime = QWData.DataModule<DataPrizePoolWar>.Instance.StopTime;
        _lotteryTime = QWData.DataModule<DataPrizePoolWar>.Instance.LotteryTime;
        _nextBeginTime = QWData.DataModule<DataPrizePoolWar>.Instance.NextBeginTime;
        _currentPool.text = QWData.DataModule<DataPrizePoolWar>.Instance.CurrentPool.formateMoney(GlobalTool.FormateMoneyType.TypeChinessForShort);
        _table.ShowTable(QWData.DataModule<DataPrizePoolWar>.Instance.RewardsList.ToArray(), false);

        InitNumberTable();

        // A draw time of zero or less shows the prize number instead of the countdown, and no
        // lottery timer starts.
        if (_lotteryTime <= 0) {
            _prizeNumberText.SetActive(true);
            _countDown.SetActive(false);
        }
        else {
            _prizeNumberText.SetActive(false);
            _countDown.SetActive(true);
            // The first tick runs at once and then every second after that.
            InvokeRepeating("CountDown", 0, 1);
        }
        // The next-round timer runs apart from the draw timer and can tick alongside it.
        if (_nextBeginTime > 0) {
            InvokeRepeating("NextBeginCountDown", 0, 1);
        }
    }

    void NextBeginCountDown() {
        // At zero it asks for details once and stops; the reply then restarts the timers from the
        // new times.
        if (_nextBeginTime <= 0) {
            QWLib.MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.ReqOpActiDetial();
            CancelInvoke("NextBeginCountDown");
        }
        else {
            _nextBeginTime--;
        }
    }

    /// <summary>
    /// Runs once a second and shows the current value before lowering it. With a draw 2 seconds
    /// away it shows 00:00:02, then 00:00:01, and on the third tick it switches to the prize number
    /// and requests details.
    /// </summary>
    void CountDown() {
        if (_lotteryTime <= 0) {
            _prizeNumberText.SetActive(true);
            _countDown.SetActive(false);
            _timeText.text = "00:00:00";
            QWLib.MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.ReqOpActiDetial();
            CancelInvoke("CountDown");
        }
        else {
            // Under an hour only minutes and seconds are computed, so 125 gives 00:02:05. From an
            // hour up, 3725 gives 01:02:05; hours above 99 print with more digits.
            if (_lotteryTime < 3600) {
                _timeText.text = string.Format("00:{0:D2}:{1:D2}", _lotteryTime / 60, _lotteryTime % 60);
            }
            else {
                _timeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", _lotteryTime / 3600, _lotteryTime / 60 % 60, _lotteryTime % 60);
            }
            _lotteryTime--;
        }

        // _stopTime only moves while the draw countdown is running, because this is the only place
        // it is lowered.
        if (_stopTime <= 0) {
            EventSystem.SendEvent(Event_PrizePoolWar.RefreshButtonStatus, null);
        }
        else {
            _stopTime--;
        }
    }

    protected override void onStart() {
        base.onStart();
        // The recharge items arrive through a callback, and an empty or missing list leaves the
        // stored recharge list untouched.
        QWLib.ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.ReqVipRechargeItems(VipRechargeType.PrizePoolWar, false, (items) => {
            if (items.IsNullOrDestroyed() == false && items.Count > 0) {
                SetData(items);
            }
        });
        // The lower tier type is passed to the data module before details are requested.
        QWData.DataModule<DataPrizePoolWar>.Instance.UpdateInfo(OpActivityType.PrizePoolWarLower);
        QWLib.MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.ReqOpActiDetial();
    }

    /// <summary>
    /// Rebuilds the shared recharge list from scratch, copying four fields per item and casting the
    /// id to uint, then orders the list by ascending position.
    /// </summary>
    private void SetData(List<VipRechargeItem> items) {
        DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList.Clear();
        for (int i = 0; i < items.Count; ++i) {
            var model = new PrizePoolWarRechargeModel();
            model.rechargeId = (uint)items[i].rechargeId;
            model.name = items[i].name;
            model.price = items[i].price;
            model.position = items[i].position;
            DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList.Add(model);
        }
        DataModule<DataPrizePoolWar>.Instance.PrizePoolWarRechargeList.Sort((a, b) => (a.position <= b.position) ? -1 : 1);
    }

    /// <summary>
    /// Shows the player's numbers when there are any, last entry first; otherwise it shows the
    /// explanation panel.
    /// </summary>
    void InitNumberTable() {
        _numberTable.Clear();
        if (QWData.DataModule<DataPrizePoolWar>.Instance.MyNumbers.Count > 0) {
            _winningListView.SetActive(true);
            _explainView.SetActive(false);
            var list = new List<MyNumberModel>();
            // Walking MyNumbers backwards makes a list of a, b, c display as c, b, a.
            for (var i = QWData.DataModule<DataPrizePoolWar>.Instance.MyNumbers.Count - 1; i >= 0; i--) {
                list.Add(QWData.DataModule<DataPrizePoolWar>.Instance.MyNumbers[i]);
            }
            _numberTable.ShowTable(list.ToArray(), false);
        }
        else {
            _explainView.SetActive(true);
            _winningListView.SetActive(false);
        }
    }
}
