/*
 * Shows the reward tally of the login turntable and drives its claim button. Child widgets are
 * looked up once in OnInitView. onStart then fills them from DataLoginTurntableV2 according to
 * TurntableStatus, using the free or the pay award result. When a spin stops, an event handler
 * writes the amounts into up to three effect objects and activates them. Update polls each
 * effect's animator and, once its clip has played through, hides the effect, moves the amount into
 * the tally labels and enables the claim button, which greys out again when clicked.
 */
using UnityEngine;
using QWLib;
using QWData;
using UnityEngine.UI;

public class CountLayout : QWMonoBehaviour
{

    /// <summary>
    /// Activating an effect object plays its Animator (_effect1 to _effect3), and its Money1 child
    /// label (_money1 to _money3) becomes visible with it. Update deactivates the object when the
    /// animation ends.
    /// </summary>
    private GameObject _effectObj1;
    private GameObject _effectObj2;
    private GameObject _effectObj3;
    private QWText _money1;
    private QWText _money2;
    private QWText _money3;
    private Transform _awardText;
    private QWText _reward;
    private QWText _loginBonus;
    private QWText _vipBonus;
    private QWText _totalReward;
    private Animator _effect1;
    private Animator _effect2;
    private Animator _effect3;

    private QWButton _receiveBtn;

    private Image _receiveBtnImg;

    /// <summary>
    /// Material for the enabled claim button, while grayMaterial gives the disabled look. Both are
    /// public so Unity serializes them and they are assigned in the Inspector, not looked up in
    /// OnInitView.
    /// </summary>
    public Material btnMaterial;

    public Material grayMaterial;


    protected override void OnInitView()
    {
        base.OnInitView();
        _effectObj1 = _transform.FindChildObj("CountGreenEffect1");
        _effect1 = _transform.FindChild<Animator>("CountGreenEffect1");
        _effectObj2 = _transform.FindChildObj("CountBuleEffect");
        _effect2 = _transform.FindChild<Animator>("CountBuleEffect");
        _effectObj3 = _transform.FindChildObj("CountRedEffect");
        _effect3 = _transform.FindChild<Animator>("CountRedEffect");
        _money1 = _transform.FindChild<QWText>("CountGreenEffect1/Money1");
        _money2 = _transform.FindChild<QWText>("CountBuleEffect/Money1");
        _money3 = _transform.FindChild<QWText>("CountRedEffect/Money1");
        // _awardText and _reward point at the same node, Image1/Nub, one as a Transform and one as
        // a text label.
        _awardText = _transform.FindChild<Transform>("Image1/Nub");
        _reward = _transform.FindChild<QWText>("Image1/Nub");
        _loginBonus = _transform.FindChild<QWText>("Image2/Nub");
        _vipBonus = _transform.FindChild<QWText>("Image3/Nub");
        _totalReward = _transform.FindChild<QWText>("btnReceive/Receive");
        _receiveBtn = _transform.FindChild<QWButton>("btnReceive");
        _receiveBtnImg = _transform.FindChild<Image>("btnReceive");
        // The tally labels start hidden, the texts cleared and the effects off. onStart shows them
        // only in the states where a reward is waiting to be claimed.
        _reward.gameObject.SetActive(false);
        _loginBonus.gameObject.SetActive(false);
        // This call must come after the button and its Image are looked up above, since
        // SetReceiveBtnStatu uses both.
        SetReceiveBtnStatu(false);
        _loginBonus.text = string.Empty;
        _vipBonus.text = string.Empty;
        _totalReward.text = string.Empty;
        _effectObj1.SetActive(false);
        _effectObj2.SetActive(false);
        _effectObj3.SetActive(false);
    }


    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _receiveBtn.onClickFunc = OnReceiveBtnClick;
        Register(Event_LoginTurntableV2.RecvOpActiNotice, OnRecvOpActiNotice);
        Register(Event_LoginTurntableV2.FreeTurnStop, OnFreeTurnStop);
        Register(Event_LoginTurntableV2.PayTurnStop, OnPayTurnStop);
        Register(Event_LoginTurntableV2.FreeClick, OnFreeClick);
    }


    private void OnReceiveBtnClick()
    {
        // Only the two UnAvailable states, where a finished spin's reward is pending, send a
        // request: "0" claims the free reward and "1" the pay reward. In any other state nothing
        // is sent, but the button is still greyed below.
        if (DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.FreeUnAvailable)
        {
            LoginTurntableV2Manager.Instance.ReqOpActiReward("0");
        }
        else if (DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.PayUnAvailable)
        {
            LoginTurntableV2Manager.Instance.ReqOpActiReward("1");
        }
        // Greying the button right after the request stops a second click from sending it again.
        // Update or onStart enable it later.
        SetReceiveBtnStatu(false);
    }

    private void OnFreeClick(int nEvent, object param)
    {
        // ContinuousLogin is 1-based while ConsecutiveDays is indexed from 0, so a third
        // consecutive day reads ConsecutiveDays[2]. The value must be at least 1 and no larger
        // than the array length.
        _loginBonus.text = DataLoginTurntableV2.Instance.ConsecutiveDays[(int)DataLoginTurntableV2.Instance.ContinuousLogin - 1] + "%";
    }


    /// <summary>
    /// 调用此函数前要保证返回的奖励数据是正常的
    /// </summary>
    private void OnPayTurnStop(int nEvent, object param)
    {
        // A pay spin plays all three effects at once, and the tally labels stay hidden until
        // Update sees each animation end. The third effect carries the login bonus percentage
        // rather than an amount.
        _reward.gameObject.SetActive(false);
        _loginBonus.gameObject.SetActive(false);
        _vipBonus.text = DataLoginTurntableV2.Instance.PayAwardResult.VIPBonus + "%";
        _money1.text = DataLoginTurntableV2.Instance.PayAwardResult.TurntableOneAward + string.Empty;
        _effectObj1.SetActive(true);
        _money2.text = DataLoginTurntableV2.Instance.PayAwardResult.TurntableTwoAward + string.Empty;
        _effectObj2.SetActive(true);
        _money3.text = DataLoginTurntableV2.Instance.PayAwardResult.LoginBonus + "%";
        _effectObj3.SetActive(true);
    }


    /// <summary>
    /// 调用此函数前要保证返回的奖励数据是正常的
    /// </summary>
    private void OnFreeTurnStop(int nEvent, object param)
    {
        // FreeTurntable decides how many effects play. With 1, only the first plays and the login
        // bonus shows at once. With 2, effects one and two play and the bonus still shows at once.
        // With 3, all three play and the bonus is held back until Update reveals it when the third
        // animation ends.
        _vipBonus.text = DataLoginTurntableV2.Instance.FreeAwardResult.VIPBonus + "%";

        if (DataLoginTurntableV2.Instance.FreeTurntable <= 2)
        {
            _loginBonus.text = DataLoginTurntableV2.Instance.FreeAwardResult.LoginBonus + "%";
            _loginBonus.gameObject.SetActive(true);
        }

        if (DataLoginTurntableV2.Instance.FreeTurntable >= 1)
        {
            _money1.text = DataLoginTurntableV2.Instance.FreeAwardResult.TurntableOneAward + string.Empty;
            _effectObj1.SetActive(true);
        }

        if (DataLoginTurntableV2.Instance.FreeTurntable >= 2)
        {
            _money2.text = DataLoginTurntableV2.Instance.FreeAwardResult.TurntableTwoAward + string.Empty;
            _effectObj2.SetActive(true);
        }

        // A FreeTurntable of 0 activates no effect, so Update has nothing to finish for this spin.
        if (DataLoginTurntableV2.Instance.FreeTurntable >= 3)
        {
            _money3.text = DataLoginTurntableV2.Instance.FreeAwardResult.LoginBonus + "%";
            _effectObj3.SetActive(true);
        }
    }

    /// <summary>
    /// 重置时间后需要再次刷新当前奖励累计按钮
    /// </summary>
    private void OnRecvOpActiNotice(int nEvent, object param)
    {
        SetPayCountLayout();
    }

    protected override void onStart()
    {
        base.onStart();
        // Rebuilds the view from stored data when the panel starts. In the Available states a spin
        // is still to come, so values are filled but the labels stay hidden and the button stays
        // grey from OnInitView. In the UnAvailable states a result is waiting, so the labels are
        // shown and the claim button is enabled.
        if (DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.FreeAvailable)
        {
            SetFreeCountLayout();
        }
        else if (DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.FreeUnAvailable)
        {
            _reward.gameObject.SetActive(true);
            _loginBonus.gameObject.SetActive(true);
            SetFreeCountLayout();
            SetReceiveBtnStatu(true);
        }
        else if (DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.PayAvailable)
        {
            SetPayCountLayout();
        }
        else if (DataLoginTurntableV2.Instance.TurntableStatus == TurntableStatusEnum.PayUnAvailable)
        {
            _reward.gameObject.SetActive(true);
            _loginBonus.gameObject.SetActive(true);
            SetPayCountLayout();
            SetReceiveBtnStatu(true);
        }

    }

    private void SetFreeCountLayout()
    {
        // Because + evaluates left to right, the two awards are combined first, and only the final
        // + string.Empty turns the result into label text.
        _reward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TurntableOneAward + DataLoginTurntableV2.Instance.FreeAwardResult.TurntableTwoAward + string.Empty;
        _loginBonus.text = DataLoginTurntableV2.Instance.FreeAwardResult.LoginBonus + "%";
        _totalReward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TotalAward + string.Empty;
        _vipBonus.text = DataLoginTurntableV2.Instance.FreeAwardResult.VIPBonus + "%";
    }

    private void SetPayCountLayout()
    {
        _reward.text = DataLoginTurntableV2.Instance.PayAwardResult.TurntableOneAward + DataLoginTurntableV2.Instance.PayAwardResult.TurntableTwoAward + string.Empty;
        _loginBonus.text = DataLoginTurntableV2.Instance.PayAwardResult.LoginBonus + "%";
        _totalReward.text = DataLoginTurntableV2.Instance.PayAwardResult.TotalAward + string.Empty;
        _vipBonus.text = DataLoginTurntableV2.Instance.PayAwardResult.VIPBonus + "%";
    }

    /// <summary>
    /// normalizedTime on layer 0 reaches 1.0 once the current state has played through. Hiding the
    /// effect object then makes isActiveAndEnabled false, so each block runs only once per spin.
    /// </summary>
    private void Update()
    {
        // This >= test relies on the enum order, with the pay states at or after PayAvailable.
        // Below it, FreeTurntable picks the free branch.
        if (DataLoginTurntableV2.Instance.TurntableStatus >= TurntableStatusEnum.PayAvailable)
        {
            // In every branch, the first effect finishing is what sets the total and enables the
            // claim button.
            if (_effect1.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect1.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj1.SetActive(false);
                    _reward.text = DataLoginTurntableV2.Instance.PayAwardResult.TurntableOneAward + DataLoginTurntableV2.Instance.PayAwardResult.TurntableTwoAward + string.Empty;
                    _reward.gameObject.SetActive(true);
                    _totalReward.text = DataLoginTurntableV2.Instance.PayAwardResult.TotalAward + string.Empty;
                    SetReceiveBtnStatu(true);
                }
            }

            if (_effect2.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect2.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj2.SetActive(false);
                    // This block runs after the effect1 block in the same frame. Both blocks show
                    // the combined award, so the finishing order does not change _reward.
                    _reward.text = DataLoginTurntableV2.Instance.PayAwardResult.TurntableOneAward + DataLoginTurntableV2.Instance.PayAwardResult.TurntableTwoAward + string.Empty;
                    _reward.gameObject.SetActive(true);
                }
            }

            if (_effect3.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect3.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj3.SetActive(false);
                    _loginBonus.text = DataLoginTurntableV2.Instance.PayAwardResult.LoginBonus + "%";
                    _loginBonus.gameObject.SetActive(true);
                }
            }
        }
        else if (DataLoginTurntableV2.Instance.FreeTurntable == 1)
        {
            if (_effect1.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect1.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj1.SetActive(false);
                    _reward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TurntableOneAward + string.Empty;
                    _reward.gameObject.SetActive(true);
                    _totalReward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TotalAward + string.Empty;
                    SetReceiveBtnStatu(true);
                }
            }
        }
        else if (DataLoginTurntableV2.Instance.FreeTurntable >= 2)
        {
            if (_effect1.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect1.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj1.SetActive(false);
                    _reward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TurntableOneAward + DataLoginTurntableV2.Instance.FreeAwardResult.TurntableTwoAward + string.Empty;
                    _reward.gameObject.SetActive(true);
                    _totalReward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TotalAward + string.Empty;
                    SetReceiveBtnStatu(true);
                }
            }

            if (_effect2.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect2.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj2.SetActive(false);
                    _reward.text = DataLoginTurntableV2.Instance.FreeAwardResult.TurntableOneAward + DataLoginTurntableV2.Instance.FreeAwardResult.TurntableTwoAward + string.Empty;
                    _reward.gameObject.SetActive(true);
                }
            }

            // The third effect carries the login bonus and is finished here only when
            // FreeTurntable is exactly 3.
            if (DataLoginTurntableV2.Instance.FreeTurntable == 3 && _effect3.isActiveAndEnabled)
            {
                AnimatorStateInfo stateInfo = _effect3.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.normalizedTime >= 1.0f)
                {
                    _effectObj3.SetActive(false);
                    _loginBonus.text = DataLoginTurntableV2.Instance.FreeAwardResult.LoginBonus + "%";
                    _loginBonus.gameObject.SetActive(true);
                }
            }
        }
    }

    private void SetReceiveBtnStatu(bool statu)
    {
        // The material and the button state are switched together so the grey look matches the
        // button being unclickable.
        if (statu)
        {
            _receiveBtnImg.material = btnMaterial;
            _receiveBtn.SetEnable(true, true);
        }
        else
        {
            _receiveBtnImg.material = grayMaterial;
            _receiveBtn.SetEnable(false, false);
        }
    }
}
