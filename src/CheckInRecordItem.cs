/*
 * Draws one row of the check-in history table. onAwake finds the row's text and image children,
 * sets both currency icons by activity type (diamond, gold, otherwise lottery) and zeroes the cost
 * and profit texts. init fills the row from a CheckInHistoryItemModel, and profitState decides
 * both whether the real profit figures are shown and which state text is shown. Clear drops only
 * the model reference, and show does nothing.
 */
using UnityEngine;
using QWData;
using QWLib;
using UnityEngine.UI;

public class CheckInRecordItem : UITableItemBase
{
    private QWText _period;
    private QWText _boughtNumber;
    private QWText _signUpCost;
    private QWText _profit;
    private QWText _profitRate;
    private QWText _profitState;
    private CheckInHistoryItemModel _data;
    private Image _icon1;
    private Image _icon2;

    protected override void onAwake()
    {
        base.onAwake();
        _period = _transform.FindChild<QWText>("TimeText");
        _boughtNumber = _transform.FindChild<QWText>("Nub");
        _signUpCost = _transform.FindChild<QWText>("RewardText");
        _icon1 = _transform.FindChild<Image>("RewardText/RewardImage");
        _icon2 = _transform.FindChild<Image>("Reward/RewardImage");
        _profit = _transform.FindChild<QWText>("Reward/RewardText");
        _profitRate = _transform.FindChild<QWText>("RateText");
        _profitState = _transform.FindChild<QWText>("State");
        switch (DataCheckInGame.Instance.opActivityType)
        {
            case OpActivityType.CheckInGameDiamond:
                {
                    ImageEx.setPic(_icon1, "Atlas/Common/Common2", "Icon_Diamonds");
                    ImageEx.setPic(_icon2, "Atlas/Common/Common2", "Icon_Diamonds");
                    break;
                }
            case OpActivityType.CheckInGameGold:
                {
                    ImageEx.setPic(_icon1, "Atlas/Common/Common2", "Icon_Gold");
                    ImageEx.setPic(_icon2, "Atlas/Common/Common2", "Icon_Gold");
                    break;
                }
            default:
                {
                    ImageEx.setPic(_icon1, "Atlas/Common/Common2", "Icon_Lottery");
                    ImageEx.setPic(_icon2, "Atlas/Common/Common2", "Icon_Lottery");
                    break;
                }
        }
        ResetView();
    }

    /// <summary>
    /// The cost and profit read "0" until init writes the model's values.
    /// </summary>
    void ResetView()
    {
        _signUpCost.text = "0";
        _profit.text = "0";
    }

    public override void Clear()
    {
        // Only the reference is released; the row's texts keep their old values until the next
        // init.
        _data = null;
    }

    public override void init(object data)
    {
        _data = (CheckInHistoryItemModel)data;
        _period.text = _data.period;
        _boughtNumber.text = _data.boughtNumber;
        _signUpCost.text = _data.signUpCost;
        // Stays empty when profitState matches none of the cases below.
        string state = string.Empty;
        // A profitState of 1 swaps profit and rate for localized placeholder texts instead of the
        // model's figures.
        if(_data.profitState==1)
        {
            _profit.text = LanguageManager.getValueEx((uint)Language.checkIn_NotOpen);
            _profitRate.text = LanguageManager.getValueEx((uint)Language.currentWaiting);
        }else
        {
            _profit.text = _data.profit;
            _profitRate.text = _data.profitRate;
        }
        // Casts profitState through int to the enum to pick the localized state text. A value that
        // matches no case leaves the State label blank.
        switch((HistoryItemState)(int)_data.profitState)
        {
            case HistoryItemState.Normal:
                {
                    state = LanguageManager.getValueEx((uint)Language.historyItemState1);
                    break;
                }
            case HistoryItemState.Doing:
                {
                    state = LanguageManager.getValueEx((uint)Language.checkIn_NotOpen);
                    break;
                }
            case HistoryItemState.NotSignIn:
                {
                    state = LanguageManager.getValueEx((uint)Language.notConsumeDimond);
                    break;
                }
            case HistoryItemState.NotReward:
                {
                    state = LanguageManager.getValueEx((uint)Language.historyItemState2);
                    break;
                }
        }
        _profitState.text = state;
    }

    public override void show()
    {

    }
}
