/*
 * Check-in day view for a paid activity whose currency is gold, diamond or lottery. OnInitView
 * adds price texts, reward labels and currency icons to the base widgets. OnRecvOpActiDetial runs
 * for every check-in event: it shows the matching price and icon and reads the first CheckInModel.
 * While the stage is Start, it fills the labels, toggles the buttons and copies price, remaining
 * purchases and period into a shared BuyModel. OnCheckInBtnClick compares the user's balance in
 * the active currency with the shown price, then opens CheckInGiveWindow with that BuyModel or
 * shows a not-enough tip.
 */
using System.Collections.Generic;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class CheckInDay1 : CheckInDay
{
    private QWText _pool;
    /// <summary>
    /// Purchases left this period, never below zero; copied into _buyModel.BuyTimes on each
    /// Start-stage refresh.
    /// </summary>
    uint _buyTime;
    private QWText _price1;
    private QWText _price2;
    private QWText _price3;

    /// <summary>
    /// One instance reused across refreshes; the give window receives this same object, holding the
    /// values of the last Start-stage refresh.
    /// </summary>
    private BuyModel _buyModel = new BuyModel();
    private GameObject _gold;
    private GameObject _diamond;
    private GameObject _lottery;
    protected override void OnInitView()
    {
        base.OnInitView();

        _number = transform.FindChild<QWText>("Number");
        _period = transform.FindChild<QWText>("Reward/Text");
        _pool = transform.FindChild<QWText>("Reward/TimeLabel");
        _price1 = transform.FindChild<QWText>("Buy/Text1");
        // _price2 reads Text3 and _price3 reads Text2; the diamond and lottery prices follow this
        // mapping.
        _price2 = transform.FindChild<QWText>("Buy/Text3");
        _price3 = transform.FindChild<QWText>("Buy/Text2");

        _gold = transform.FindChildObj("Golds");
        _diamond = transform.FindChildObj("Diamonds");
        _lottery = transform.FindChildObj("Lotterys");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void OnCheckInBtnClick()
    {
        bool isCanBuy = false;
        string tip = string.Empty;

        // Each currency compares its own balance with the number in _price1, which holds the price
        // for every type because all three price texts are set to the same value.
        if (DataCheckInGame.Instance.opActivityType == OpActivityType.CheckInGameGold)
        {
            if (DataUser.Instance.coin >= uint.Parse(_price1.text))
            {
                isCanBuy = true;
            }
            else
            {
                tip = LanguageManager.getValueEx(2053);
            }
        }
        else if (DataCheckInGame.Instance.opActivityType == OpActivityType.CheckInGameDiamond)
        {
            if (DataUser.Instance.diamond >= uint.Parse(_price1.text))
            {
                isCanBuy = true;
            }
            else
            {
                tip = LanguageManager.getValueEx(2054);
            }
        }
        else if (DataCheckInGame.Instance.opActivityType == OpActivityType.CheckInGameLottery)
        {
            if (DataUser.Instance.lottery >= uint.Parse(_price1.text))
            {
                isCanBuy = true;
            }
            else
            {
                tip = LanguageManager.getValueEx(2055);
            }
        }

        // If the activity type matches none of the three, isCanBuy stays false and tip is still
        // empty, so an empty notice is shown.
        if (isCanBuy)
        {
            WindowManager.AddSubWindow<CheckInGiveWindow>(true, true, _buyModel);
        }
        else
        {
            MessageNotify.Instance.showMessageNotify(tip, null);
        }
    }
    protected override void OnRecvOpActiDetial(int nEvent, object param)
    {
        // Everything currency-specific is hidden first, so only the part matching the current type
        // is shown again below.
        _price1.gameObject.SetActive(false);
        _price2.gameObject.SetActive(false);
        _price3.gameObject.SetActive(false);

        _gold.SetActive(false);
        _diamond.SetActive(false);
        _lottery.SetActive(false);

        List<CheckInModel> checkInModels = DataCheckInGame.Instance.CheckInDataList;
        // Only the first model in the list drives this view.
        if (checkInModels[0].IsNullOrDestroyed())
        {
            return;
        }

        if (DataCheckInGame.Instance.opActivityType == OpActivityType.CheckInGameGold)
        {
            _price1.gameObject.SetActive(true);
            _gold.SetActive(true);
        }
        else if (DataCheckInGame.Instance.opActivityType == OpActivityType.CheckInGameDiamond)
        {
            _price2.gameObject.SetActive(true);
            _diamond.SetActive(true);
        }
        else if (DataCheckInGame.Instance.opActivityType == OpActivityType.CheckInGameLottery)
        {
            _price3.gameObject.SetActive(true);
            _lottery.SetActive(true);
        }

        CheckInModel checkInModel = checkInModels[0];

        // An ended activity shows the end marker and returns, leaving labels, buttons and
        // _buyModel as last set.
        if (checkInModel.ActivityStage == StateItem.End)
        {
            _end.SetActive(true);
            return;
        }
        _end.SetActive(false);

        // Stages other than Start and End hide the end marker but change nothing else.
        if (checkInModel.ActivityStage != StateItem.Start)
        {
            return;
        }

        // Appending string.Empty turns the number into its text form for the label.
        _number.text = checkInModel.Number + string.Empty;
        _purchased.text = string.Format(LanguageManager.getValueEx(10540056), checkInModel.BoughtTime + "/" + checkInModel.BuyTime);
        _period.text = string.Format(LanguageManager.getValueEx(10540015), checkInModel.Period);
        _pool.text = checkInModel.Pool + string.Empty;

        _curPeriod = checkInModel.Period;

        _price1.text = checkInModel.Price + string.Empty;
        _price2.text = checkInModel.Price + string.Empty;
        _price3.text = checkInModel.Price + string.Empty;

        // Remaining purchases: BuyTime 5 and BoughtTime 2 give 3; once BoughtTime reaches BuyTime
        // the guard returns 0 instead of subtracting below zero.
        _buyTime = checkInModel.BoughtTime >= checkInModel.BuyTime ? 0 : checkInModel.BuyTime - checkInModel.BoughtTime;

        // Shows the checked-in button once purchases are used up, otherwise the buyable check-in
        // button.
        if (checkInModel.BoughtTime >= checkInModel.BuyTime)
        {
            _checkedInBtn.SetActive(true);
            _checkInBtn.gameObject.SetActive(false);
        }
        else
        {
            _checkedInBtn.SetActive(false);
            _checkInBtn.gameObject.SetActive(true);
        }

        // The state block is visible only for the UserSignUp user state.
        if (checkInModel.UserState == StateUserItem.UserSignUp)
        {
            _stateGameObject.SetActive(true);
        }
        else
        {
            _stateGameObject.SetActive(false);
        }

        // Filled last so that OnCheckInBtnClick passes the values from this refresh to the give
        // window.
        _buyModel.Price = checkInModel.Price;
        _buyModel.BuyTimes = _buyTime;
        _buyModel.Period = checkInModel.Period;
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
