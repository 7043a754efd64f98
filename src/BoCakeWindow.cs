/*
 * Drives the BoCake activity window. On start it requests the activity detail and the notice list,
 * and the matching event handlers fill in the ticket count, the time range and the winner
 * broadcast list. Pressing start, or receiving a NotifyBoCake event, checks the tickets and the
 * activity status, disables the button and sends the roll request. The roll reply either plays the
 * dice result or shows an error text. The start button's enabled state is shared between the click
 * path and the reply handlers that turn it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using QWData;
using QWLib;


public class BoCakeWindow : WindowBase
{
    #region 控件
    private QWButton _btnStart;
    private BoCakeRet _boCakeRet;
    private RectTransform _viewPort;
    private List<QWText> _texts;
    private QWButton _btnRule;
    private QWButton _btnAward;
    private QWText _myLottery;
    private QWText _txtTime;
    private Toggle _toggPass;
    private BoCakeBroadView _broadList;
    #endregion

    protected override void OnInitView()
    {
        base.OnInitView();
        _boCakeRet = _window.FindChild<BoCakeRet>("BowlListWin/DiceRet");
        _btnStart = _window.FindChild<QWButton>("BowlListWin/BtnStart");
        _btnRule = _window.FindChild<QWButton>("BowlListWin/BtnRule");
        _btnAward = _window.FindChild<QWButton>("BowlListWin/BtnAward");
        _myLottery = _window.FindChild<QWText>("BowlListWin/BoLottery/MyLottery");
        _toggPass = _window.FindChild<Toggle>("BowlListWin/Pass");
        _txtTime = _window.FindChild<QWText>("BowlListWin/Time");
        _viewPort = _window.FindChild<RectTransform>("WinnerList/Viewport");
        _broadList = _window.FindChild<BoCakeBroadView>("WinnerList");
        IRedDotRecver redDotRecver = RedDotManager.Instance.CreateRecver(RedDotType.BoCakeActivity, _btnAward.transform, RedDotGroup.Activity);
        // Initial values shown until OnRecvOpActiDetial sets the ticket count and the time text.
        _myLottery.text = "0";
        _txtTime.text = string.Empty;
        _toggPass.isOn = false;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnStart.onClickFunc = OnBtnStartClick;
        // NotifyBoCake routes to OnBtnStartClick, so an external trigger goes through the same
        // ticket and status checks as a click.
        Register(Event_BoCake.NotifyBoCake, OnNotifyBoCake);
        Register(Event_BoCake.RecvBroadCast, OnRecvBroadCast);
        Register(Event_BoCake.RecvOpActiNotice, OnRecvOpActiNotice);
        Register(Event_BoCake.RecvOpActiDo, OnRecvOpActiDo);       
        Register(Event_BoCake.RecvOpActiReward, OnRecvOpActiReward);      
        Register(Event_BoCake.RecvOpActiDetial, OnRecvOpActiDetial);
        _btnRule.onClickFunc = OnBtnRuleClick;
        _btnAward.onClickFunc = OnBtnAwardClick;
    }
    
    void OnRecvOpActiDo(int nEvent, object param)
    {
        BoCakeResultInfo info = param as BoCakeResultInfo;
        string str;
        // A missing or wrongly typed payload returns here, leaving the start button as it was.
        if (info == null)
            return;

        // Result 0 is the success path: the ticket count is refreshed and the dice play with the
        // face indices and the inverted Pass toggle. Only after Play calls back and a further 1
        // second passes is the button re-enabled and the result window opened with the same info.
        if (info.result == 0)
        {
            SetLottery();
            _boCakeRet.Play(info.DiceIndex.ToArray(), !_toggPass.isOn, () =>
             {
                 StartCoroutine(DelayToInvokeDo(()=> 
                 {
                     _btnStart.SetEnable(true);
                     WindowManager.AddSubWindow<BoCakeResultWindow>(true,true,info);
                 },1f));
                 
             });
            return;
        }

        _btnStart.SetEnable(true);
        // Any other result is used as a language key. For example, result 5 with no text for key 5
        // shows key 1026's text instead.
        str = LanguageManager.getValueEx((int)info.result);
        if (string.IsNullOrEmpty(str))
            str = LanguageManager.getValueEx(1026);
        MessageNotify.Instance.showMessageNotify(str);
    }

    /// <summary>
    /// Coroutine helper started with StartCoroutine; the action runs once after delaySeconds of
    /// scaled game time.
    /// </summary>
    IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
    
    void OnRecvOpActiNotice(int nEvent, object param)
    {
        List<string> list = param as List<string>;
        if(list ==null)
            list = new List<string>();
        _broadList.SetListData(list);
    }
    
    void OnRecvOpActiDetial(int nEvent, object param)
    {
        SetLottery();
        // Language key 10500002 is used as a format string with BeginTime and EndTime as its two
        // arguments.
        _txtTime.text = string.Format(LanguageManager.getValueEx(10500002),DataModule<DataBoCake>.Instance.BeginTime,DataModule<DataBoCake>.Instance.EndTime);
    }
    void OnRecvOpActiReward(int nEvent, object param)
    {
        // The payload is unboxed directly, so anything other than a boxed int throws here.
        int result = (int) param;
        string str = null;
        // Result 0 shows message 2058 and returns without touching the start button. Other values
        // re-enable the button and show their language text, falling back to key 1026.
        if (result == 0)
        {
            MessageNotify.Instance.showMessageNotify(2058);
            return;
        }

        _btnStart.SetEnable(true);
        str = LanguageManager.getValueEx(result);
        if (string.IsNullOrEmpty(str))
            str = LanguageManager.getValueEx(1026);
        MessageNotify.Instance.showMessageNotify(str);
    }


    private void OnRecvBroadCast(int nEvent, object param)
    {
        string str = param as string;
        // Empty messages are dropped. Each non-empty one is appended with AddData, whereas the
        // notice reply replaces the whole list.
        if (_broadList == null || string.IsNullOrEmpty(str)) return;
        _broadList.AddData(str);

    }
    void OnNotifyBoCake(int nEvent, object param)
    {
        OnBtnStartClick();
    }


    protected void SetLottery()
    {
        _myLottery.text = DataModule<DataBoCake>.Instance.BoCakeTicket.ToString();
    }

    protected override void onStart()
    {
        base.onStart();
        // The detail and notice handlers registered above update the view when their events fire.
        MonoManagerBase<BoCakeManager, IBoCakeManager>.Instance.ReqOpActiDetial();
        MonoManagerBase<BoCakeManager, IBoCakeManager>.Instance.ReqOpActiNotice();
    }

    protected void OnBtnStartClick()
    {
        // With no tickets, a two-button prompt is shown. The buy button opens MarketWindow in
        // CloseCurWin mode with argument 2.
        if (DataModule<DataBoCake>.Instance.BoCakeTicket <= 0)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.BuyItemForCoin, LanguageManager.getValueEx(2013), () =>
            {
                WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin,true,true,2);
            });
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10580002), string.Empty, false, true);
            return;
        }

        OpActivityStatusType status = DataModule<DataBoCake>.Instance.opActivityStatusType;
        // The enum's default value is handled like Shelf, so a status that was never set also
        // blocks rolling, with message 10500004.
        if (status == OpActivityStatusType.Shelf || status == default(OpActivityStatusType))
        {
            MessageNotify.Instance.showMessageNotify(10500004);
            return;
        }

        if (status == OpActivityStatusType.ActivityEnds || status == OpActivityStatusType.EndShelf)
        {
            MessageNotify.Instance.showMessageNotify(10500005);
            return;
        }

        // The button stays disabled until a roll reply arrives, which blocks repeated requests.
        // The OnRecvOpActiDo paths re-enable it.
        _btnStart.SetEnable(false);
        MonoManagerBase<BoCakeManager, IBoCakeManager>.Instance.ReqOpActiDo();
    }

    protected void OnBtnRuleClick()
    {
        WindowManager.AddSubWindow<BoCakeRuleWindow>(true, true, 1);
    }

    protected void OnBtnAwardClick()
    {
        WindowManager.AddSubWindow<BoCakeRewardWindow>(true, true, 1);
    }

}
