/*
 * Runs the free first wheel of the login turntable from the shared DataLoginTurntableV2 state,
 * choosing the tip text and whether the Circle button is enabled. A click sends FreeClick,
 * requests a draw with "0" and disables the button. The draw response arrives in OnRecvOpActiDo,
 * which aims the spin at the awarded slot and, when the spin ends, shows the reward and sends
 * FreeTurnStop.
 */
using QWData;
using QWLib;
using UnityEngine;

public class FreeMainTurntableLayout : TurntableLayout
{
    private QWButton _beginBtn;

    private QWText _rewardText;

    private Animator _circleAnimator;

    private QWText _drawTip;

    protected override void OnInitView()
    {
        base.OnInitView();
        _beginBtn = _transform.FindChild<QWButton>("Circle");
        _rewardText = _transform.FindChild<QWText>("TurntableBg/Flash/CommodityLight/Nub");
        _circleAnimator = _transform.FindChild<Animator>("Circle");
        _drawTip = _transform.FindChild<QWText>("Circle/DrawTip");
        SetRewardEffect(false);
        // Runs the detail handler once with the data already held, so the view shows the current
        // state before any event arrives.
        OnRecvOpActiDetial(1, null);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _beginBtn.onClickFunc = OnBeginBtnClick;
    }

    protected override void OnRecvOpActiDetial(int nEvent, object param)
    {
        int currentIndex;
        base.OnRecvOpActiDetial(nEvent, param);
        // Disabled first, so every status except FreeCanDraw, including any not listed, leaves the
        // button off.
        _beginBtn.SetEnable(false, false);
        switch (DataActivityBase<DataLoginTurntableV2>.Instance.TurntableStatus)
        {
            case TurntableStatusEnum.FreeCanDraw:
                _drawTip.text = LanguageManager.getValueEx(10530001);
                _beginBtn.SetEnable(true, true);
                break;
            case TurntableStatusEnum.FreeUnAvailable:
                _drawTip.text = LanguageManager.getValueEx(10530002);
                currentIndex = (int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableOneIndex;
                // Maps TurntableOneIndex to a zero-based slot: 3 lands on slot 2, while 0 wraps to
                // the last slot, CONST_COUNT - 1.
                if (currentIndex != 0)
                {
                    SetTurntablePosition((int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableOneIndex - 1);
                }
                else
                {
                    SetTurntablePosition(CONST_COUNT - 1);
                }
                SetRewardEffect(true);
                _rewardMask.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                // Concatenating with an empty string turns the award number into its text.
                _rewardText.text = string.Concat(DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableOneAward, string.Empty);
                break;
            case TurntableStatusEnum.FreeReceived:
            case TurntableStatusEnum.PayReceived:
                _drawTip.text = LanguageManager.getValueEx(10530003);
                break;
        }
    }

    protected override void OnRecvOpActiDo(int nEvent, object param)
    {
        base.OnRecvOpActiDo(nEvent, param);
        // param carries the draw type, and any type but Free leaves this wheel still.
        TurntableTypeEnum type = (TurntableTypeEnum)param;
        if (type != TurntableTypeEnum.Free)
        {
            return;
        }
        // Uses the same slot mapping as the detail handler, so the spin stops where a reload would
        // place the wheel.
        int rand = (int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableOneIndex;
        if (rand != 0)
        {
            SetEndAngle(rand - 1);
        }
        else
        {
            SetEndAngle(CONST_COUNT - 1);
        }
        // Tip, effect and reward text change only after the spin ends, and then FreeTurnStop tells
        // listeners that the wheel has stopped.
        SetOnFinishCallback(delegate {
            _drawTip.text = LanguageManager.getValueEx(10530002);
            _rewardMask.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            SetRewardEffect(true);
            _rewardText.text = string.Concat(DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableOneAward, string.Empty);
            EventSystem.SendEvent(Event_LoginTurntableV2.FreeTurnStop);
        });
    }

    private void OnBeginBtnClick()
    {
        EventSystem.SendEvent(Event_LoginTurntableV2.FreeClick);
        ActivityMgrBase<LoginTurntableV2Manager, ILoginTurntableV2Manager>.Instance.ReqOpActiDo("0");
        // Disabled right after the request so repeated clicks send no further draws; in this class
        // only a detail refresh with FreeCanDraw enables it again.
        _beginBtn.SetEnable(false, false);
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
