/*
 * Drives the main window of the minesweeper red-envelope activity: it shows the player's head
 * picture, nickname and coin total, and opens sub-windows for sending, records, filter settings
 * and help. All action buttons start disabled, and they are enabled only once the activity-detail
 * event (or the filter-confirm event) arrives. That detail is requested in onStart, and only when
 * the activity is open. The auto-rob flag is kept in the shared DataMinesweeper module, and this
 * window both reads and writes it. Two string-named coroutines hide the coin-change label and the
 * success prompt after 2 seconds, and each is stopped by name before it is restarted.
 */
using QWLib;
using QWData;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MinesweeperWindow : WindowBase
{
    private QWButton _btnDo;
    private QWButton _btnSet;
    private QWButton _btnRecord;
    private QWButton _btnAutoOpen;
    private QWButton _btnAutoClose;
    private QWButton _btnHelp;

    private QWText _myName;
    private QWText _myCoin;
    private QWText _changeCoin;
    private QWText _changeCoinSub;
    private QWText _filterText;

    private Image _myHeadPic;

    //抢红包成功提示界面
    private GameObject _prompt;

    protected override void OnInitView()
    {
        base.OnInitView();

        _btnDo = _window.FindChild<QWButton>("LeftObject/btnOut");
        _btnSet = _window.FindChild<QWButton>("RightObject/btnSetting");
        _btnRecord = _window.FindChild<QWButton>("LeftObject/btnRecord");
        _btnAutoOpen = _window.FindChild<QWButton>("LeftObject/btnAutomatic/BtnOpen");
        _btnAutoClose = _window.FindChild<QWButton>("LeftObject/btnAutomatic/BtnClose");
        _btnHelp = _window.FindChild<QWButton>("btnHelp");
        _prompt = _window.FindChildObj("Prompt");
        _myCoin = _window.FindChild<QWText>("LeftObject/MyInfo/GoldBg/QWText");
        _myHeadPic = _window.FindChild<Image>("LeftObject/MyInfo/Head/CustomHead");
        _myName = _window.FindChild<QWText>("LeftObject/MyInfo/MyName");

        _changeCoin = _window.FindChild<QWText>("LeftObject/MyInfo/ChangeCoin");
        _changeCoinSub = _window.FindChild<QWText>("LeftObject/MyInfo/ChangeCoinSub");
        _filterText = _window.FindChild<QWText>("RightObject/FilterCondition/QWText");

        // Both coin-change labels stay hidden until a rob notice fills one of them.
        _changeCoin.gameObject.SetActive(false);
        _changeCoinSub.gameObject.SetActive(false);

        ImageEx.SetHeadPic(_myHeadPic, DataModule<DataUser>.Instance.pic);
        ImageEx.SetHeadPic(_myHeadPic, DataModule<DataUser>.Instance.pic);

        _myName.text = DataModule<DataUser>.Instance.nick;
        _myCoin.text = GlobalTool.formateMoney(DataModule<DataUser>.Instance.coin, GlobalTool.FormateMoneyType.TypeChinessForShort);

        _btnDo.SetEnable(false, true);//服务器会返回活动不存在消息，客户端需要判断活动是否开启，开启可点击
        _btnRecord.SetEnable(false, true);//服务器会返回活动不存在消息，客户端需要判断活动是否开启，开启可点击
        _btnAutoOpen.SetEnable(false, true);
        _btnAutoClose.SetEnable(false, true);
        _btnSet.SetEnable(false, true);//服务器会返回活动不存在消息，客户端需要判断活动是否开启，开启可点击

        _prompt.SetActive(false);

        // Each new window starts with auto-rob off, whatever the shared flag held before, so
        // SetAutoState below shows the Open button.
        DataModule<DataMinesweeper>.Instance.IsAuto = false;

        SetAutoState();//找到控件后才能设置自动拿红包状态
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnDo.onClickFunc = OnBtnDoClick;
        _btnAutoOpen.onClickFunc = OnBtnAutoOpenClikc;
        _btnAutoClose.onClickFunc = OnBtnAutoCloseClikc;
        _btnRecord.onClickFunc = OnBtnRecordClick;
        _btnSet.onClickFunc = OnBtnSetClick;
        _btnHelp.onClickFunc = OnBtnHelpClick;

        Register(Event_Minesweeper.RecvOpActiNotice, RecvOpActiNotice);
        Register(Event_Minesweeper.RecvOpActiDetial, RecvOpActiDetial);
        // Filter confirmation reuses the detail handler, so the filter label is rebuilt from the
        // module's current filter settings as soon as a filter is confirmed.
        Register(Event_Minesweeper.FilterConfirm, RecvOpActiDetial);
        Register(Event_Minesweeper.AddRedEnvelope, AddRedEnvelope);
        // Coin total is refreshed only through this event after init; the window does not poll it.
        Register(Event_Commen.recvUpdateAccountInfo, onAccountInfoChanged);

    }

    //抢到红包
    private void AddRedEnvelope(int nEvent, object param)
    {
        // While auto mode is on, every received envelope immediately triggers the next auto rob,
        // so robbing continues until IsAuto is set to false.
        if (DataModule<DataMinesweeper>.Instance.IsAuto)
        {
            MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.AutoRobRedEnvelope();
        }

        //已经在Show
        if (_prompt.activeSelf)
        {
            _prompt.SetActive(false);
            // StopCoroutine by string only stops coroutines started by string, which DelayHide
            // does. Stopping the old Hide keeps its earlier timer from closing this new prompt
            // before its own 2 seconds have passed.
            StopCoroutine("Hide");
            _prompt.SetActive(true);
        }
        else
        {
            _prompt.SetActive(true);
        }

        // Starts a fresh 2-second timer for the prompt on both paths.
        DelayHide();
    }

    /// <summary>
    /// 设置自动抢红包状态
    /// </summary>
    private void SetAutoState()
    {
        // Exactly one of the two toggle buttons is visible at a time, matching the shared flag.
        if (DataModule<DataMinesweeper>.Instance.IsAuto)
        {
            _btnAutoOpen.gameObject.SetActive(false);
            _btnAutoClose.gameObject.SetActive(true);
        }
        else
        {
            _btnAutoOpen.gameObject.SetActive(true);
            _btnAutoClose.gameObject.SetActive(false);
        }
    }

    private void onAccountInfoChanged(int nEvent, object param)
    {
        _myCoin.text = GlobalTool.formateMoney(DataModule<DataUser>.Instance.coin, GlobalTool.FormateMoneyType.TypeChinessForShort);
    }

    /// <summary>
    /// 收到活动公告
    /// </summary>
    private void RecvOpActiNotice(int nEvent, object param)
    {

        // The param must be a boxed MineswweperNoticeType, because an unboxing cast of any other
        // type throws.
        MineswweperNoticeType type = (MineswweperNoticeType)param;

        if (type == MineswweperNoticeType.RobRedEnvelopeNotice)
        {
            //抢到红包
            StopCoroutine("ShowChangeCoin");
            _changeCoinSub.gameObject.SetActive(false);
            _changeCoin.gameObject.SetActive(false);

            ReceiveRedEnvelopeModel rec = DataModule<DataMinesweeper>.Instance.RobRedEnvelopNotice.ReceiveInfo;

            // A nonzero PayAmount shows the net loss, for example PayAmount 100 with ReceiveAmount
            // 30 shows "-70". Otherwise the gain is shown, for example "+50".
            if (rec.PayAmount != 0)//输了
            {
                _changeCoinSub.text = "-" + (rec.PayAmount - rec.ReceiveAmount);
                _changeCoinSub.gameObject.SetActive(true);
            }
            else
            {
                _changeCoin.text = "+" + rec.ReceiveAmount;
                _changeCoin.gameObject.SetActive(true);
            }

            StartCoroutine("ShowChangeCoin");

            // In auto mode only the coin change is shown; the result sub-window opens only when
            // auto is off.
            if (DataModule<DataMinesweeper>.Instance.IsAuto)
            {
                return;
            }

            WindowManager.AddSubWindow<MinesweeperResultWindow>(true, true, null);
        }
        else if (type == MineswweperNoticeType.StepMinesweeperForPersonal)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10560019));
        }
        else if (type == MineswweperNoticeType.EnvelopeForPersonal)
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560020));
        }
        else if (type == MineswweperNoticeType.RedEnvelopeExpiredNotice)//红包过期提醒
        {
            MessageNotify.Instance.showMessageNotify(DataModule<DataMinesweeper>.Instance.RedEnvelopeExpiredNotice);
        }

    }

    /// <summary>
    /// Started by name so that RecvOpActiNotice can stop it by name.
    /// </summary>
    private IEnumerator ShowChangeCoin()
    {
        yield return new WaitForSeconds(2.0f);

        _changeCoinSub.gameObject.SetActive(false);
        _changeCoin.gameObject.SetActive(false);
    }

    private void OnBtnAutoCloseClikc()
    {
        DataModule<DataMinesweeper>.Instance.IsAuto = false;
        SetAutoState();
    }

    private void OnBtnAutoOpenClikc()
    {//开启自动抢红包

        DataModule<DataMinesweeper>.Instance.IsAuto = true;
        // Turning auto on also fires the first rob at once. Later robs are chained from
        // AddRedEnvelope.
        MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.AutoRobRedEnvelope();
        SetAutoState();
    }

    private void OnBtnHelpClick()
    {
        WindowManager.AddSubWindow<MinesweeperHelpWindow>(true, true, null);
    }

    //战绩界面
    private void OnBtnRecordClick()
    {
        WindowManager.AddSubWindow<MinesweeperRecordWindow>(true, true, null);
    }

    //设置界面
    private void OnBtnSetClick()
    {
        WindowManager.AddSubWindow<MinesweeperFilterWindow>(true, true, null);
    }

    private void RecvOpActiDetial(int nEvent, object param)
    {
        // This is the only place that enables the buttons, so they stay disabled if the detail
        // never arrives.
        _btnDo.SetEnable(true, true);
        _btnRecord.SetEnable(true, true);
        _btnSet.SetEnable(true, true);
        _btnAutoOpen.SetEnable(true, true);
        _btnAutoClose.SetEnable(true, true);

        // Unknown filter values fall through to the same label as All. SpecifiedRange inserts
        // MinimumValue and MaxValue, in that order, into the localized template.
        switch (DataModule<DataMinesweeper>.Instance.CurFilterType)
        {
            case FilterType.All:
            default:
                _filterText.text = LanguageManager.getValueEx(10560010);
                break;
            case FilterType.SpecifiedRange:
                _filterText.text = string.Format(LanguageManager.getValueEx(10560012), DataModule<DataMinesweeper>.Instance.MinimumValue, DataModule<DataMinesweeper>.Instance.MaxValue);
                break;
            case FilterType.Can:
                _filterText.text = LanguageManager.getValueEx(10560011);
                break;
        }
    }

    private void OnBtnDoClick()
    {
        WindowManager.AddSubWindow<MinesweeperOutWindow>(true, true, null);
    }
    protected override void onStart()
    {
        base.onStart();

        // When the activity is closed no detail is requested, so the buttons remain disabled.
        if (MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.IsMinesweeperOpen())
        {
            MonoManagerBase<MinesweeperManager, IMinesweeperManager>.Instance.ReqOpActiDetial();
        }
    }

    private void DelayHide()
    {
        StartCoroutine("Hide");
    }

    /// <summary>
    /// Runs on this window, so stopping it by name in AddRedEnvelope works only because DelayHide
    /// starts it by name.
    /// </summary>
    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(2f);
        _prompt.SetActive(false);
    }

}
