/*
 * Runs a login lottery window that has a free wheel stage and a paid wheel stage, and picks which
 * panels to show from the shared status in DataLoginTurntableV2. Opening the window requests the
 * activity detail, and the detail handler then lays out the wheels, VIP panel, day and count
 * layouts, and background mask. After a free reward, a delayed welfare animation plays, and Update
 * polls three animators to chain the switch to the paid wheel. Two coroutines swap the wheel
 * colours in timed steps, and the _isContinue flags keep the stages in order. A once-per-second
 * countdown asks for the detail again when it reaches zero.
 */
using QWLib;
using QWData;
using System.Collections;
using UnityEngine;

/// <summary>
/// 登录转盘v2
/// </summary>
public class LoginTurntableV2Window : WindowBase
{
    private GameObject _freeTurntable; //免费转盘
    private GameObject _payTurntable;  //付费转盘
    private GameObject _payVipLayout;  //付费VIP
    private GameObject _countLayout;   //天数结束时的layout
    private GameObject _dayLayout;     //天数布局
    private QWText _countDown;         //倒计时
    /// <summary>
    /// Seconds left, shown by CountDown. It is unsigned, so CountDown checks for zero before
    /// subtracting to avoid wrapping around.
    /// </summary>
    private uint _lotteryTime;         //倒计时时间
    private GameObject _welfare;       //福利
    private GameObject _welfareLayout; //福利l
    private Animator _welfareAni;      //福利礼包入场动画
    private Animator _effectAni;       //转盘过渡特效动画-红
    private Animator _effectAni1;      //付费VIP特效动画
    /// <summary>
    /// Starts true so the welfare-end stage in Update can fire first. That stage clears it, and the
    /// red-effect stage sets it again, so each stage waits for the one before it.
    /// </summary>
    private bool _isContinue = true;   //是否连续播放动画-免费
    /// <summary>
    /// Set by the red-effect stage and cleared once the VIP effect finishes.
    /// </summary>
    private bool _isContinue1;         //是否连续播放动画-付费
    private GameObject _effect1;       //转盘过渡特效-红
    private GameObject _effect2;       //转盘过渡特效-蓝
    private GameObject _effect3;       //转盘过渡特效-绿
    private GameObject _effect4;       //付费VIP特效
    private GameObject _money;         //付费金额
    private GameObject _payTurntable1; //付费转盘-绿
    private GameObject _payTurntable2; //付费转盘-蓝
    private GameObject _payTurntable3; //付费转盘-红
    private GameObject _freeTurntable1;//免费转盘-绿
    private GameObject _freeTurntable2;//免费转盘-蓝
    private GameObject _freeTurntable3;//免费转盘-红
    private GameObject _mask1;         //背景
    private GameObject _mask2;         //背景
    private QWButton _helpBtn;      //帮助

    /// <summary>
    /// Update reads the three animators every frame without null checks, so these child paths must
    /// exist. The initial state shows the day layout and the bright mask, and hides the money and
    /// welfare panels.
    /// </summary>
    protected override void OnInitView()
    { 
        base.OnInitView();

        _freeTurntable          = _window.FindChildObj("FreeTurntable");
        _payTurntable           = _window.FindChildObj("PayTurntable");
        _payVipLayout           = _window.FindChildObj("PayVIP");
        _countLayout            = _window.FindChildObj("Count");
        _dayLayout              = _window.FindChildObj("Day");
        _countDown              = _window.FindChild<QWText>("PayVIP/Time");
        _welfare                = _window.FindChildObj("Welfare/window");
        _welfareLayout          = _window.FindChildObj("Welfare");
        _welfareAni             = _window.FindChild<Animator>("Welfare/window");
        _effectAni              = _window.FindChild<Animator>("PayTurntable/TransitionEffectLightRed");
        _effectAni1             = _window.FindChild<Animator>("PayVIP/PayGreenEffect");
        _effect1                = _window.FindChildObj("PayTurntable/TransitionEffectLightRed");
        _effect2                = _window.FindChildObj("PayTurntable/TransitionEffectLightBule");
        _effect3                = _window.FindChildObj("PayTurntable/TransitionEffectLightGreen");
        _effect4                = _window.FindChildObj("PayVIP/PayGreenEffect");
        _money                  = _window.FindChildObj("PayVIP/Money");
        _payTurntable1          = _window.FindChildObj("PayTurntable/TurntableGreen");
        _payTurntable2          = _window.FindChildObj("PayTurntable/TurntableBule");
        _payTurntable3          = _window.FindChildObj("PayTurntable/TurntableRed");
        _freeTurntable1         = _window.FindChildObj("FreeTurntable/TurntableGreen");
        _freeTurntable2         = _window.FindChildObj("FreeTurntable/TurntableBule");
        _freeTurntable3         = _window.FindChildObj("FreeTurntable/TurntableRed");
        _mask1                  = _window.FindChildObj("mask");
        _mask2                  = _window.FindChildObj("mask2");
        _helpBtn                = _window.FindChild<QWButton>("btnHelp");

        SetLayout(true);
        _money.SetActive(false);
        _welfareLayout.SetActive(false);
        _mask1.SetActive(true);
        _mask2.SetActive(false);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        _helpBtn.onClickFunc = OnHelpBtnClick;

        // Each server reply or click is handled by one of the methods below through these event
        // registrations.
        Register(Event_LoginTurntableV2.RecvOpActiNotice, OnRecvOpActiNotice);
        Register(Event_LoginTurntableV2.RecvOpActiReward, OnRecvOpActiReward);
        Register(Event_LoginTurntableV2.FreeClick, OnFreeClick);
        Register(Event_LoginTurntableV2.RecvOpActiDetial, OnRecvOpActiDetial);
    }

    /// <summary>
    /// 接收到点击付费按钮
    /// </summary>
    private void OnRecvOpActiNotice(int nEvent, object param)
    {
        _payVipLayout.SetActive(false);
        _countLayout.SetActive(true);
    }
    
    /// <summary>
    /// 接受到抽奖结果
    /// </summary>
    private void OnRecvOpActiReward(int nEvent, object param)
    {
        // This compares enum values by their declared order, so any status declared after Unpaid
        // counts as paid. A paid result shows its total and closes the window. A free result shows
        // its total and then starts the welfare sequence that leads to the paid wheel.
        if(DataLoginTurntableV2.Instance.TurntableStatus > TurntableStatusEnum.Unpaid)
        {
            TipsManager.Instance.CreateToast(string.Format(LanguageManager.getValueEx(2076), DataLoginTurntableV2.Instance.PayAwardResult.TotalAward));
            onClose();
        }
        else
        {
            TipsManager.Instance.CreateToast(string.Format(LanguageManager.getValueEx(2076), DataLoginTurntableV2.Instance.FreeAwardResult.TotalAward));
            StartCoroutine("ShowWelfareEffect");
        }
    }

    /// <summary>
    /// 接收到活动详情
    /// </summary>
    private void OnRecvOpActiDetial(int nEvent, object param)
    {
        // The free statuses show the free wheel on the bright background, and the paid statuses
        // show the pay wheel on the dim one. FreeAvailable and FreeUnAvailable differ only in
        // SetLayout: true shows the day layout, false shows the count layout.
        if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.FreeAvailable)
        {
            _freeTurntable.SetActive(true);
            _payTurntable.SetActive(false);
            _payVipLayout.SetActive(false);
            SetLayout(true);
            SetBackground(true);
        }
        else if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.FreeUnAvailable)
        {
            SetLayout(false);
            _payVipLayout.SetActive(false);
            _freeTurntable.SetActive(true);
            _payTurntable.SetActive(false);
            SetBackground(true);
        }
        else if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.FreeReceived)
        {
            _freeTurntable.SetActive(true);
            _payTurntable.SetActive(false);
            _payVipLayout.SetActive(false);
            _dayLayout.SetActive(true);
            _countLayout.SetActive(false);
            SetBackground(true);
        }
        else if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.PayReceived)
        {
            _freeTurntable.SetActive(true);
            _payTurntable.SetActive(false);
            _payVipLayout.SetActive(false);
            _dayLayout.SetActive(true);
            _countLayout.SetActive(false);
            SetBackground(true);
        }
        else if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.Unpaid)
        {
            // Unpaid loads the countdown from the data and starts ticking immediately, then every
            // second.
            _money.SetActive(true);
            _freeTurntable.SetActive(false);
            _payTurntable.SetActive(true);
            _payVipLayout.SetActive(true);
            _dayLayout.SetActive(false);
            _countLayout.SetActive(false);
            _lotteryTime = DataLoginTurntableV2.Instance.CountDown;
            InvokeRepeating("CountDown", 0, 1);
            SetBackground(false);
        }
        else if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.PayAvailable)
        {
            _freeTurntable.SetActive(false);
            _payTurntable.SetActive(true);
            _payVipLayout.SetActive(false);
            _dayLayout.SetActive(false);
            // PayAvailable goes straight to the count layout with no countdown.
            _countLayout.SetActive(true);
            SetBackground(false);
        }
        else if(DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.PayUnAvailable)
        {
            SetLayout(false);
            _payVipLayout.SetActive(false);
            _freeTurntable.SetActive(false);
            _payTurntable.SetActive(true);
            SetBackground(false);
        }
    }

    /// <summary>
    /// 帮助
    /// </summary>
    private void OnHelpBtnClick()
    {
        WindowManager.AddWindow<GeneralHelpWindow>(CreateWinMode.KeepCurWin, true, true, 10530005);
    }

    /// <summary>
    /// 当点击免费领取时
    /// </summary>
    private void OnFreeClick(int nEvent, object param)
    {
        // Switches to the count layout as soon as the free claim is clicked, before the reward
        // reply arrives.
        SetLayout(false);
    }

    /// <summary>
    /// 打开页面时
    /// </summary>
    protected override void onStart()
    {
        base.onStart();
        // The reply comes back through RecvOpActiDetial, which builds the visible state.
        LoginTurntableV2Manager.Instance.ReqOpActiDetial();
    }

    /// <summary>
    /// Keeps the day and count layouts mutually exclusive: true shows day, false shows count.
    /// </summary>
    private void SetLayout(bool statu)
    {
        _dayLayout.SetActive(statu);
        _countLayout.SetActive(!statu);
    }

    private void CountDown()
    {
        // Example: 3725 gives 3725/3600=1, (3725/60)%60=2 and 3725%60=5, shown as "01:02:05".
        // Under an hour, 125 shows as "00:02:05". The shown value is decremented after display, so
        // a value of 1 shows "00:00:01" and the next tick lands here.
        if (_lotteryTime > 0)
        {
            if (_lotteryTime >= 3600)
                _countDown.text = string.Format("{0:D2}:{1:D2}:{2:D2}", _lotteryTime / (60 * 60), (_lotteryTime / 60) % 60, _lotteryTime % 60);
            else
                _countDown.text = string.Format("00:{0:D2}:{1:D2}", (_lotteryTime / 60), _lotteryTime % 60);
            _lotteryTime -= 1;
        }
        else
        {
            // Stops the repeating call and asks for the detail again, so the refreshed status
            // redraws the window.
            _countDown.text = "00:00:00";
            CancelInvoke("CountDown");
            LoginTurntableV2Manager.Instance.ReqOpActiDetial();
        }
    }

    private void Update()
    {
        // normalizedTime on layer 0 reaches 1 after one full pass of the current animator state.
        if(_welfareAni.isActiveAndEnabled)
        {
            AnimatorStateInfo state = _welfareAni.GetCurrentAnimatorStateInfo(0);

            // 1.05 waits a little past the end of the welfare entrance animation. The pay wheel
            // opens with only its green variant, and Effect1 and Effect2 then bring in blue and
            // red. The pay button is disabled until the VIP effect finishes.
            if(state.normalizedTime >= 1.05f && _isContinue)
            {
                _welfareLayout.SetActive(false);
                _isContinue = false;
                _payTurntable.SetActive(true);
                _payTurntable2.SetActive(false);
                _payTurntable3.SetActive(false);
                _payVipLayout.SetActive(true);
                _lotteryTime = DataLoginTurntableV2.Instance.CountDown;
                InvokeRepeating("CountDown", 0, 1);
                _countLayout.SetActive(false);
                _freeTurntable1.SetActive(false);
                _effect3.SetActive(true);
                // Both coroutines start on the same frame, so the blue swap comes at 0.5 s and the
                // red swap at 1 s.
                StartCoroutine("Effect1");
                StartCoroutine("Effect2");
                SetBackground(false);
                EventSystem.SendEvent(Event_LoginTurntableV2.PayButtonActive, false);
            }
        }

        if (_effectAni.isActiveAndEnabled)
        {
            AnimatorStateInfo state = _effectAni.GetCurrentAnimatorStateInfo(0);

            // The red effect is enabled by Effect2, and _isContinue is false only after the
            // welfare stage, so this stage cannot run on an ordinary open. It clears all three
            // transition effects and starts the VIP effect.
            if(state.normalizedTime >= 1f && !_isContinue)
            {
                _isContinue = true;
                _effect1.SetActive(false);
                _effect2.SetActive(false);
                _effect3.SetActive(false);
                _effect4.SetActive(true);
                _isContinue1 = true;
            }
        }
        
        if(_effectAni1.isActiveAndEnabled)
        { 
            AnimatorStateInfo state = _effectAni1.GetCurrentAnimatorStateInfo(0);

            if (state.normalizedTime >= 1f)
            {
                // _isContinue1 is set true when the VIP effect is started by the transition block
                // above, so this branch runs once per transition.
                if(_isContinue1)
                {
                    _isContinue1 = false;
                    _effect4.SetActive(false);
                    // The price and the enabled pay button appear only after the VIP effect has
                    // played once.
                    _money.SetActive(true);
                    EventSystem.SendEvent(Event_LoginTurntableV2.PayButtonActive, true);
                }
            }
        }
    }

    /// <summary>
    /// 协程-免费转盘结束动画
    /// </summary>
    private IEnumerator Effect1()
    { 
        // Half a second in, the blue free wheel is replaced by the blue pay wheel under its
        // transition effect.
        yield return new WaitForSeconds(0.5f);
        _freeTurntable2.SetActive(false);
        _effect2.SetActive(true);
        _payTurntable2.SetActive(true);
    }

    /// <summary>
    /// 协程-切换到付费转盘
    /// </summary>
    private IEnumerator Effect2()
    {
        // One second in, the whole free wheel is hidden and the red pay wheel and red effect
        // appear. Enabling _effect1 is what lets Update watch _effectAni.
        yield return new WaitForSeconds(1f);
        _freeTurntable.SetActive(false);
        _freeTurntable3.SetActive(false);
        _effect1.SetActive(true);
        _payTurntable3.SetActive(true);
    }

    /// <summary>
    /// 协程-显示动画
    /// </summary>
    private IEnumerator ShowWelfareEffect()
    {
        // The three-second wait leaves the free reward toast visible before the welfare popup.
        // Activating _welfare enables _welfareAni, which Update then polls.
        yield return new WaitForSeconds(3f);
        _welfareLayout.SetActive(true);
        _welfare.SetActive(true);
    }

    /// <summary>
    /// 设置背景
    /// </summary>
    /// <param name="status">是否变亮</param>
    private void SetBackground(bool status)
    { 
        // Exactly one mask is shown: true uses _mask1 for the bright background, false uses
        // _mask2.
        _mask1.SetActive(status);
        _mask2.SetActive(!status);
    }
}
