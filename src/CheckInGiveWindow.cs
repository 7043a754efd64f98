/*
 * Lets the player choose how many units to buy in a check-in activity and sends the purchase
 * request. onStart reads the BuyModel from the window data and clears the count display, then
 * SetDetail sets the cap to the smaller of the purchase limit and what the player's balance can
 * pay for. The slider and the add and subtract buttons all go through SetInputNum, which keeps
 * _buyNum, the slider, the count label and the remaining-limit label in step. Buying sends the
 * period and the count to CheckInGameManager, then closes the window.
 */
using UnityEngine;
using QWData;
using QWLib;
using UnityEngine.UI;
using DG.Tweening;

public class CheckInGiveWindow : WindowBase
{
    private QWText _vipLevel;
    private QWText _limitLabel;
    private QWText _curLabel;
    private QWButton _btnAdd;
    private QWButton _btnSub;
    private Slider _slider;
    private uint _maxValue;
    private uint _limitValue;
    private uint _buyNum;
    private BuyModel _buyData;
    private QWButton _btnBuy;

    protected override void OnInitView()
    {
        base.OnInitView();
        _curLabel = _window.FindChild<QWText>("Exchange/Now/Text");
        _vipLevel = _window.FindChild<QWText>("Exchange/VipNum/VipLevel");
        _limitLabel = _window.FindChild<QWText>("Exchange/Text");
        _btnAdd = _window.FindChild<QWButton>("Exchange/BtnAdd");
        _btnSub = _window.FindChild<QWButton>("Exchange/BtnSub");
        _slider = _window.FindChild<Slider>("Exchange/Slider");
        _buyNum = 0;
        _btnBuy = _window.FindChild<QWButton>("BtnExchange");
    }

    void SetDetail()
    {
        _limitValue = _buyData.BuyTimes;
        // The activity type picks the balance: gold uses coin, diamond uses diamond, and any other
        // type uses lottery. The cap is min(balance / Price, BuyTimes) in integer division, so
        // coin 250, Price 100 and BuyTimes 5 give a cap of 2.
        switch (DataCheckInGame.Instance.opActivityType)
        {
            case OpActivityType.CheckInGameGold:
                {
                    _maxValue = DataUser.Instance.coin / _buyData.Price <= _limitValue ? DataUser.Instance.coin/_buyData.Price : _limitValue;
                    break;
                }
            case OpActivityType.CheckInGameDiamond:
                {
                    _maxValue = DataUser.Instance.diamond / _buyData.Price <= _limitValue ? DataUser.Instance.diamond / _buyData.Price : _limitValue;
                    break;
                }
            default:
                {
                    _maxValue = DataUser.Instance.lottery / _buyData.Price <= _limitValue ? DataUser.Instance.lottery / _buyData.Price : _limitValue;
                    break;
                }
        }
        // The slider's upper bound is the cap, so dragging can never select more than the player
        // can buy.
        _slider.maxValue = _maxValue;
        // Before anything is chosen, the label shows the whole purchase limit.
        SetLimitLabel(_limitValue);
    }

    void SetLimitLabel(uint num)
    {
        if (num < 0)
        {
            num = 0;
        }
        _limitLabel.text = string.Format(LanguageManager.getValueEx((uint)Language.checkInBuyLimit), num + "");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnAdd.onClickFunc = OnBtnAddClick;
        _btnSub.onClickFunc = OnBtnSubClick;
        // The (uint) cast drops any fractional part of the slider value before it is stored as the
        // count.
        _slider.onValueChanged.AddListener(delegate(float o) { OnValueChanged(o); });
        _btnBuy.onClickFunc = OnBtnBuyClick;
    }

    void OnBtnBuyClick()
    {
        // A count of zero sends nothing and leaves the window open.
        if(_buyNum<=0)
        {
            return;
        }
        // The request parameter is "period,count", for example "12,3".
        var param = _buyData.Period + "," + _buyNum;
        CheckInGameManager.Instance.ReqOpActiDo(param);
        Close();
    }

    protected override void onStart()
    {
        base.onStart();
        if (!_data.IsNullOrDestroyed())
        {
            _buyData = (BuyModel)_data;
            _curLabel.text = 0+"";
            _vipLevel.text = DataUser.Instance.vipLevel.ToString();
            _slider.value = 0;
        }
        SetDetail();
    }

    void OnValueChanged(float value)
    {
        SetInputNum((uint)value);
    }

    void OnBtnSubClick()
    {
        // Stops at zero, because subtracting from an unsigned 0 would wrap to a huge value.
        uint selectNum = _buyNum;
        if (_buyNum != 0)
        {
            selectNum = _buyNum - 1;
        }
        SetInputNum(selectNum);
    }

    void SetInputNum(uint num)
    {
        _slider.value = num;
        _curLabel.text = num+ "";
        _buyNum = num;
        // Shows the limit left after this choice: with a limit of 5 and 2 chosen, it shows 3.
        SetLimitLabel(_limitValue - _buyNum);
    }

    void OnBtnAddClick()
    {
        // Adding is clamped at _maxValue, matching the slider's upper bound.
        uint selectNum = _buyNum + 1;
        if (selectNum > _maxValue)
        {
            selectNum = _maxValue;
        }
        SetInputNum(selectNum);
    }
}
