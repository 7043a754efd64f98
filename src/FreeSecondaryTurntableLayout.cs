/*
 * Runs a later free wheel of the login turntable: index FreeSecond gets one slot offset and
 * reward, and any other index is handled as the third wheel. The wheel stays masked until the
 * shared FreeTurntable count passes its index. Once unlocked, it restores the landed slot and
 * reward when the status is FreeUnAvailable. On a draw response it spins to the awarded slot and
 * shows the reward when the spin ends.
 */
using QWData;
using QWLib;
using UnityEngine;

public class FreeSecondaryTurntableLayout : TurntableLayout
{
    private GameObject _mask;

    private GameObject _arrowMask;

    private bool _isActive;

    private QWText _reward;

    protected override void OnInitView()
    {
        base.OnInitView();
        _mask = _transform.FindChildObj("Mask");
        _arrowMask = _transform.FindChildObj("Arrow/ArrowMask");
        _reward = _transform.FindChild<QWText>("TurntableBg/Flash/CommodityLight/Nub");
        // Starts locked, and only the detail handler sets _isActive; nothing here clears it again.
        _isActive = false;
        SetRewardEffect(false);
        SetMask(_isActive);
        OnRecvOpActiDetial(1, null);
    }

    protected override void OnRecvOpActiDetial(int nEvent, object param)
    {
        int currentIndex;
        base.OnRecvOpActiDetial(nEvent, param);
        if (index == TurntableIndexEnum.FreeThird)
        {
            for (int i = 0; i < CONST_COUNT; i++)
            {
                // Stored values are hundredths, so 150 shows as x1.5.
                _tableTexts[i].text = string.Concat("x", DataActivityBase<DataLoginTurntableV2>.Instance.RewardList[(int)index].RewardList[i] * 1.0 / 100.0);
            }
        }
        // A wheel whose index is at or above FreeTurntable stays locked and masked, and its draw
        // responses are ignored.
        if ((uint)index >= DataActivityBase<DataLoginTurntableV2>.Instance.FreeTurntable)
        {
            return;
        }
        _isActive = true;
        SetMask(_isActive);
        // The landed slot and reward are restored only in the FreeUnAvailable status; any other
        // status leaves the wheel untouched.
        if (DataActivityBase<DataLoginTurntableV2>.Instance.TurntableStatus != TurntableStatusEnum.FreeUnAvailable)
        {
            return;
        }
        if (index == TurntableIndexEnum.FreeSecond)
        {
            // Shifts the index by two slots and wraps it once, so CONST_COUNT - 1 becomes 1; a
            // single subtraction needs the index to be below CONST_COUNT.
            currentIndex = (int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableTwoIndex + 2;
            if (currentIndex >= CONST_COUNT)
            {
                currentIndex -= CONST_COUNT;
            }
            SetTurntablePosition(currentIndex);
            SetReward(DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableTwoAward);
        }
        else
        {
            // The third wheel shifts by one slot, so CONST_COUNT - 1 becomes 0, and its reward is
            // LoginBonus.
            currentIndex = (int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableThreeIndex + 1;
            if (currentIndex >= CONST_COUNT)
            {
                currentIndex -= CONST_COUNT;
            }
            SetTurntablePosition(currentIndex);
            SetReward(DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.LoginBonus);
        }
    }

    protected override void OnRecvOpActiDo(int nEvent, object param)
    {
        int rand;
        base.OnRecvOpActiDo(nEvent, param);
        // A locked wheel neither spins nor shows a reward.
        if (!_isActive)
        {
            return;
        }
        if (index == TurntableIndexEnum.FreeSecond)
        {
            // Uses the same offset as the detail handler, so the spin and a reload agree.
            rand = (int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableTwoIndex + 2;
            if (rand >= CONST_COUNT)
            {
                rand -= CONST_COUNT;
                SetEndAngle(rand);
            }
            SetEndAngle(rand);
            SetOnFinishCallback(delegate {
                SetReward(DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableTwoAward);
            });
            return;
        }
        rand = (int)DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.TurntableThreeIndex + 1;
        if (rand >= CONST_COUNT)
        {
            rand -= CONST_COUNT;
        }
        SetEndAngle(rand);
        SetOnFinishCallback(delegate {
            SetReward(DataActivityBase<DataLoginTurntableV2>.Instance.FreeAwardResult.LoginBonus);
        });
    }

    /// <summary>
    /// Masks show while the wheel is locked and hide once statu is true.
    /// </summary>
    private void SetMask(bool statu)
    {
        _mask.SetActive(!statu);
        _arrowMask.SetActive(!statu);
    }

    private void SetReward(uint num)
    {
        // Resets the reward mask rotation to zero before showing the effect, the same steps the
        // main wheel takes.
        _rewardMask.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        SetRewardEffect(true);
        if (index == TurntableIndexEnum.FreeThird)
        {
            _reward.text = string.Concat("x", num * 1.0 / 100.0);
        }
        else
        {
            _reward.text = string.Concat(num, string.Empty);
        }
    }
}
