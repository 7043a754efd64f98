/*
 * Runs a chest-guessing round in which the player picks one of two chests or claims the gold
 * collected so far. Each choice sends a request through the pirate ship manager, disables the
 * buttons and starts a 10-second timeout that closes the window if no reply arrives. Server
 * replies come in as registered events. The handlers read the shared
 * DataPirateShip.Instance.GuessResult and either end with a result window or restart the countdown
 * and animate the chosen chest. The fields _curChest, _curChestLevel and _isReqGetReward carry
 * state from each request to its reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;
using QWLib;
using UnityEngine;
using QWData;

/// <summary>
/// Window for one pirate treasure session; opened, refreshed and closed through the WindowBase
/// lifecycle overrides below.
/// </summary>
public class PirateShipWindow : WindowBase
{
    #region GameObject
    private GameObject _selectChest1;
    private GameObject _selectChest2;
    #endregion
    #region Text
    private QWText _downTime;
    private QWText _rateTxt;
    private QWText _goldTxt;
    #endregion
    #region Button
    private QWButton _btnReceive;
    private QWButton _btnOpenChest1;
    private QWButton _btnOpenChest2;
    #endregion
    private QWText _chestName1;
    private QWText _chestName2;
    private GameObject _lostTips;

    private PirateTS_ChestUpgrade _chestUpgrade1;
    private PirateTS_ChestUpgrade _chestUpgrade2;
    private Animator _chestAnimator1;
    private Animator _chestAnimator2;
    private Animator _rateAni;

    /// <summary>
    /// Four localized chest names indexed by level minus one, so levels 1 to 4 map to entries 0 to
    /// 3.
    /// </summary>
    private List<string> _chestNameList;
    /// <summary>
    /// Seconds left to choose; set from DataPirateShip.Instance.CountDown and decremented by
    /// DoCountDown.
    /// </summary>
    private float _openTime;
    /// <summary>
    /// Chest the player just picked; set by OpenChest1 or OpenChest2 before the request so
    /// UpgradeChest knows which chest to animate.
    /// </summary>
    private PirateTS_ChestUpgrade _curChest;
    private int _curChestLevel;
    /// <summary>
    /// When true, the next open result is handled as the end of the game rather than a new round.
    /// </summary>
    private bool _isReqGetReward;

    /// <summary>
    /// Seconds left before DoReceiveTimeOut closes the window; reset to 10 by every request.
    /// </summary>
    private float _timeOut;
    protected override void OnInitView()
    {
        base.OnInitView();

        _selectChest1 = _window.FindChildObj("SelectChest1");
        _selectChest2 = _window.FindChildObj("SelectChest2");
        _btnOpenChest1 = _selectChest1.transform.FindChild<QWButton>("btnChoice");
        _btnOpenChest2 = _selectChest2.transform.FindChild<QWButton>("btnChoice");
        _downTime = _window.FindChild<QWText>("Receive/DownTime/Time");
        _chestUpgrade1 = _selectChest1.GetComponent<PirateTS_ChestUpgrade>();
        _chestUpgrade2 = _selectChest2.GetComponent<PirateTS_ChestUpgrade>();
        _lostTips = _window.FindChildObj("LoseTips");
        _chestAnimator1 = _selectChest1.GetComponent<Animator>();
        _chestAnimator2 = _selectChest2.GetComponent<Animator>();
        _rateAni = _window.FindChildObj("Receive/Multiple").GetComponent<Animator>();
        _rateTxt = _window.FindChild<QWText>("Receive/Multiple/txtMultiple");
        _btnReceive = _window.FindChild<QWButton>("Receive/btnReceive");
        _goldTxt = _window.FindChild<QWText>("Receive/GoldTotal");
        _chestName1 = _selectChest1.transform.FindChild<QWText>("ChestName");
        _chestName2 = _selectChest2.transform.FindChild<QWText>("ChestName");
        _btnOpenChest1.onClickFunc = OpenChest1;
        _btnOpenChest2.onClickFunc = OpenChest2;
        _btnReceive.onClickFunc = OpenReward;
        _chestNameList = new List<string>();
        _chestNameList.Add(LanguageManager.getValueEx(11020015));
        _chestNameList.Add(LanguageManager.getValueEx(11020016));
        _chestNameList.Add(LanguageManager.getValueEx(11020017));
        _chestNameList.Add(LanguageManager.getValueEx(11020018));
        _canCancel = false;

        // Shows zero gold until onStart fills in the real total.
        ResetView();
    }

    void ResetView()
    {
        _goldTxt.text = "0";
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        // Coin and rate refreshes, reward replies, open-chest replies and error replies each map
        // to one handler below.
        Register(Event_PirateShip.NotifyRefreshTreasureCoinAndRate, RefreshCoin);
        Register(Event_PirateShip.RecvTreasureReward, RecvGetReward);
        Register(Event_PirateShip.RecvTreasureDo, RecvOpenChestResult);
        Register(Event_PirateShip.RecvErrorTreasureDo, RecvError);
    }

    private void RecvError(int id, object param)
    {
        // Any error reply to a treasure request ends the session by closing the window.
        Close();
    }

    protected override void onStart()
    {
        base.onStart();
        _isReqGetReward = false;
        if (!Extension.IsNullOrDestroyed(DataPirateShip.Instance.CountDown))
        {
            _openTime = DataPirateShip.Instance.CountDown;
            SetTime(_openTime);
        }
        if (!DataPirateShip.Instance.GuessResult.Result)
        {
            QWDebug.Error("init guessResult error , close this window");
            Close();
        }
        UpdateRateTxt();
        UpdateCoinTxt();
        // Round is used as the chest level; InitChest indexes the name list with it, so Round 2
        // shows the second name.
        _curChestLevel = DataPirateShip.Instance.GuessResult.Round;
        // Started by name so that StopCoroutine("DoCountDown") in other methods can stop it.
        StartCoroutine("DoCountDown");
        InitChest();
    }
    /// <summary>
    /// 箱子初始化
    /// </summary>
    private void InitChest()
    {
        string chestImg = "TreasureBox";
        _chestName1.text = _chestNameList[_curChestLevel - 1];
        _chestName2.text = _chestNameList[_curChestLevel - 1];
        SetChest(_chestUpgrade1, chestImg, _curChestLevel);
        SetChest(_chestUpgrade2, chestImg, _curChestLevel);
    }

    /// <summary>
    /// 设置箱子图片
    /// </summary>
    /// <param name="chestImg">图片</param>
    /// <param name="chestNumber">增加数量</param>
    private bool SetChest(PirateTS_ChestUpgrade chest, string chestImg, int chestNumber)
    {
        return chest.SetChestRes(chestImg, chestNumber);
    }

    /// <summary>
    /// 打开箱子1
    /// </summary>
    private void OpenChest1()
    {
        _curChest = _chestUpgrade1;
        // Disables both chests and the claim button so that no second request can be sent while
        // this one is pending.
        SetChestBtn(false, false);
        // "1" selects chest 1; OpenChest2 sends "2" and OpenReward sends "0".
        QWLib.ActivityMgrBase<QWLib.PirateShipManager, IPirateShipManager>.Instance.ReqOpActiDo("1");
        _timeOut = 10;
        // A reply handler stops this timer; if none arrives within 10 seconds, the window closes.
        StartCoroutine("DoReceiveTimeOut");
    }
    /// <summary>
    /// 打开箱子2
    /// </summary>
    private void OpenChest2()
    {
        _curChest = _chestUpgrade2;
        SetChestBtn(false, false);
        QWLib.ActivityMgrBase<QWLib.PirateShipManager, IPirateShipManager>.Instance.ReqOpActiDo("2");
        _timeOut = 10;
        StartCoroutine("DoReceiveTimeOut");
    }

    /// <summary>
    /// 箱子1,2按钮状态
    /// </summary>
    /// <param name="enable">true,可点击</param>
    private void SetChestBtn(bool enable,bool canOpenReward = true)
    {
        _btnOpenChest1.SetEnable(enable);
        _btnOpenChest2.SetEnable(enable);
        // canOpenReward defaults to true, so a call with one argument also enables the claim
        // button.
        _btnReceive.SetEnable(canOpenReward);
    }

    private void OpenReward()
    {
        SetChestBtn(false , false);
        // Stops the countdown so it cannot change the buttons while the claim is pending; the flag
        // routes an open-chest reply to the end-of-game path.
        StopCoroutine("DoCountDown");
        _isReqGetReward = true;
        QWLib.ActivityMgrBase<QWLib.PirateShipManager, IPirateShipManager>.Instance.ReqOpActiDo("0");
        _timeOut = 10;
        StartCoroutine("DoReceiveTimeOut");
    }

    private void RecvGetReward(int nEvent, object param)
    {
        PirateTreasureRewardInfo rewardInfo = param as PirateTreasureRewardInfo;
        SetChestBtn(false, false);
        // A reward without a score closes the window instead of showing a result.
        if (Extension.IsNullOrDestroyed(rewardInfo.Score))
        {
            QWDebug.Error("recvNoticeTreasureReward error");
            Close();
            return;
        }
        StopCoroutine("DoReceiveTimeOut");
        // CloseCurWin replaces this window with the result window.
        WindowManager.AddWindow<PirateTreasureResultWindow>(CreateWinMode.CloseCurWin, true, true, rewardInfo);
    }

    private void RecvOpenChestResult(int nEvent, object param)
    {
        // The reply is read from the shared data model rather than from param.
        GuessResultModel guessResult = DataPirateShip.Instance.GuessResult;
        if (Extension.IsNullOrDestroyed(guessResult))
        {
            QWDebug.Error("pirateTreasure guessResult is null");
            return;
        }

        StopCoroutine("DoReceiveTimeOut");
        StopCoroutine("DoCountDown");
        // A win before round 4 that is marked as not continuing is treated as final, like a claim;
        // for example Result true, Round 3, Continue false takes the reward path.
        if (!_isReqGetReward && guessResult.Result && guessResult.Round < 4 && !guessResult.Continue)
        {
            _isReqGetReward = true;
        }
        if (_isReqGetReward)
        {
            if (guessResult.Result)
            {
                PirateTreasureRewardInfo pirateRewardInfo = new PirateTreasureRewardInfo();
                // The result window gets the current user's uin and the total coin from
                // GuessResult.
                pirateRewardInfo.SetData(DataModule<DataUser>.Instance.uin, guessResult.TotalCoin);
                WindowManager.AddWindow<PirateTreasureResultWindow>(CreateWinMode.CloseCurWin, true, true, pirateRewardInfo);
            }
            else
            {
                QWDebug.Error("get reward error");
            }
            // The window closes whether the final result was a win or not.
            Close();
            return;
        }
        // Continuing play: adopt the new round, restart the countdown from the server value and
        // animate the picked chest.
        _curChestLevel = guessResult.Round;
        _openTime = DataPirateShip.Instance.CountDown;
        SetTime(_openTime);
        StartCoroutine("DoCountDown");
        UpgradeChest(guessResult);
    }

    /// <summary>
    /// 升级箱子
    /// </summary>
    private void UpgradeChest(GuessResultModel msg)
    {
        Animator animator = _curChest.GetComponent<Animator>();
        // WinPrize selects the win or lose animation and open starts it on the chosen chest only.
        animator.SetBool("WinPrize", msg.Result);
        animator.SetBool("open", true);

        // Started by name with an argument so that onClose can stop it by the same name.
        StartCoroutine("DoUpgradeChest", msg);
    }

    private void UpdateRateTxt()
    {
        _rateTxt.text = QWData.DataPirateShip.Instance.GuessResult.Magnification.ToString();
    }

    private void UpdateCoinTxt()
    {
        _goldTxt.text = DataPirateShip.Instance.GuessResult.TotalCoin.ToString();
    }

    private void RefreshCoin(int nEvent, object param)
    {
        UpdateCoinTxt();
        UpdateRateTxt();
    }

    private IEnumerator DoUpgradeChest(GuessResultModel msg)
    {
        if (msg.Result)
        {
            // Waits 4 seconds before acting on the result.
            yield return new WaitForSeconds(4f);
            // GuessResult is read again here, so a refresh received during the wait decides
            // whether play continues.
            if (_curChestLevel <= 4 && DataPirateShip.Instance.GuessResult.Continue)
            {
                Animator chestAnimator1 = _selectChest1.GetComponent<Animator>();
                Animator chestAnimator2 = _selectChest2.GetComponent<Animator>();
                chestAnimator1.SetBool("up", true);
                chestAnimator2.SetBool("up", true);
                // Both chests get the name of the new level before the buttons come back 1 second
                // later.
                _chestName1.text = _chestNameList[_curChestLevel - 1];
                _chestName2.text = _chestNameList[_curChestLevel - 1];
                yield return new WaitForSeconds(1f);
                SetChestBtn(true, true);
            }
            else
            {
                PirateTreasureRewardInfo info = new PirateTreasureRewardInfo();
                info.SetData(DataModule<DataUser>.Instance.uin, msg.TotalCoin);
                // KeepCurWin leaves this window under the result window; this window then closes 3
                // seconds later.
                WindowManager.AddWindow<PirateTreasureResultWindow>(CreateWinMode.KeepCurWin, true, true, info);
                yield return new WaitForSeconds(3f);
                Close();
            }
        }
        else
        {
            // On a loss, the lose tips appear after 3 seconds and the window closes 3 seconds
            // after that.
            yield return new WaitForSeconds(3f);
            _lostTips.SetActive(true);
            yield return new WaitForSeconds(3f);
            Close();
        }
    }

    private IEnumerator DoCountDown()
    {
        // Counts in whole seconds; for example, 5 gives five ticks showing 4 down to 0, after
        // which all buttons are disabled.
        while (_openTime > 0)
        {
            yield return new WaitForSeconds(1);
            _openTime--;
            SetTime(_openTime);
        }
        SetChestBtn(false, false);

    }
    private void SetTime(float timeCount)
    {
        // The label is a localized prefix followed by the number and a localized unit.
        string st = timeCount + LanguageManager.getValueEx(2080);
        _downTime.text = LanguageManager.getValueEx(11020006) + st;
    }
    private IEnumerator DoReceiveTimeOut()
    {
        // Ticks once per second from the value set by the last request; when it reaches zero, the
        // window closes.
        while (_timeOut > 0)
        {
            yield return new WaitForSeconds(1);
            _timeOut--;
        }
        Close();
    }


    protected override void onClose()
    {
        base.onClose();
        // Stops all three named coroutines so none can update the UI or call Close after the
        // window has closed.
        StopCoroutine("DoCountDown");
        StopCoroutine("DoUpgradeChest");
        StopCoroutine("DoReceiveTimeOut");
    }
}
