/*
 * Lets the player pick how many units of a market exchange item to buy, shows the total diamond
 * and coin cost, and sends the exchange request. onShow reads the item model from the window data,
 * loads its icon, and works out the largest affordable count from the user's diamonds and coins.
 * The slider, the add and subtract buttons and SetInputNum all share _buyCount, which counts from
 * zero, so the real quantity is always _buyCount + 1. When the exchange result event arrives, the
 * window closes.
 */
using System;

using QWLib;
using QWData;

using UnityEngine;
using UnityEngine.UI;

public class MarketItemBuyWindow : WindowBase
{
    /// 物品图标
    private Image _ItemIcon;

    /// 购买数量
    private QWText _buyNumber;

    /// 消耗金币数
    private QWText _consumeCoin;

    /// 消耗钻石数
    private QWText _consumeDiamond;

    /// 进度条
    private Slider _slider;

    /// 减按钮
    private QWButton _btnSub;

    /// 加按钮
    private QWButton _btnAdd;

    /// 购买按钮
    private QWButton _btnBuy;

    private int _diamondPrice;
    private int _coinPrice;

    /// <summary>
    /// Number of units the player can afford; the slider runs from 0 to _maxValue - 1.
    /// </summary>
    private uint _maxValue;

    /// 购买数量
    private uint _buyCount;

    /// <summary>
    /// Amount of the reward item given per unit bought, used to show the total item count.
    /// </summary>
    private uint _perServing;

    private MarketDiamondItemModel _exchangeData;

    protected override void OnInitView()
    {
        base.OnInitView();
        _ItemIcon = _window.FindChild<Image>("ItemBuy/ItemIcon/Icon");

        _buyNumber = _window.FindChild<QWText>("ItemBuy/ItemInfo/BuyCount/Value");
        _consumeCoin = _window.FindChild<QWText>("ItemBuy/ItemInfo/Gold/Value");
        _consumeDiamond = _window.FindChild<QWText>("ItemBuy/ItemInfo/Diamonds/Value");

        _slider = _window.FindChild<Slider>("ItemBuy/SetCount/Slider");

        _btnSub = _window.FindChild<QWButton>("ItemBuy/SetCount/Sub");
        _btnAdd = _window.FindChild<QWButton>("ItemBuy/SetCount/Add");
        _btnBuy = _window.FindChild<QWButton>("ItemBuy/BtnBuy");
        // 初始进度条
        _slider.value = 0;

        ResetView();
    }

    /// <summary>
    /// 重置UI信息
    /// </summary>
    private void ResetView()
    {
        _consumeCoin.text = "0";
        _buyNumber.text = "0";
        _consumeDiamond.text = "0";
    }

    /// <summary>
    /// 添加事件
    /// </summary>
    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnSub.onClickFunc = OnSubClick;
        _btnAdd.onClickFunc = OnAddClick;
        _btnBuy.onClickFunc = OnBuyClick;
        Register((System.Enum)Event_UI.OnRecvExchangeItemResult, new OnEventFunc(this.OnRecvExchangeItemResult));
        // Slider values are floats; OnValueChanged truncates them to a uint before storing the
        // count.
        _slider.onValueChanged.AddListener(o => { OnValueChanged(o); });
    }


    private void OnValueChanged(float value)
    {
        SetInputNum((uint)value);
    }


    private void OnRecvExchangeItemResult(int nEvent, object param)
    {
        onClose();
    }

    /// <summary>
    /// 购买
    /// </summary>
    private void OnBuyClick()
    {
        WaitWindow.Instance.show();
        // Adds one because _buyCount is zero-based, so a slider at 0 requests one unit.
        ExchangeManager.Instance.ReqExchangeItem(_exchangeData.exchangeId, (uint)(_buyCount + 1));
    }

    /// <summary>
    /// 点击＋按钮事件
    /// </summary>	
    private void OnAddClick()
    {
        // With nothing affordable, this return keeps _maxValue - 1 from being computed at zero.
        if (_maxValue == 0)
            return;
        uint result = _buyCount + 1;
        // Clamps to the top slider step: with _maxValue 3 and _buyCount 2, result 3 becomes 2,
        // which is three units.
        if (result > (_maxValue - 1))
        {
            result = _maxValue - 1;
        }
        SetInputNum(result);
    }

    /// <summary>
    /// 点击减按钮事件
    /// </summary>	
    private void OnSubClick()
    {
        uint result = _buyCount;
        // Zero is the floor and already means one unit, so the count never goes lower.
        if (_buyCount != 0)
        {
            result = _buyCount - 1;
        }
        SetInputNum(result);
    }

    private void SetInputNum(uint num)
    {
        _buyCount = num;
        // Both costs scale with the real quantity: with costMoney 30 and _buyCount 1, this shows
        // 60 diamonds.
        _consumeDiamond.text = GlobalTool.formateMoney(_exchangeData.costMoney * (_buyCount + 1), GlobalTool.FormateMoneyType.TypeFloatW);
        _consumeCoin.text = GlobalTool.formateMoney(_exchangeData.costCoin * (_buyCount + 1), GlobalTool.FormateMoneyType.TypeFloatW);
        // With _perServing 10 and _buyCount 2, this shows 30.
        _buyNumber.text = (_buyCount + 1) * _perServing + "";
        // Moving the slider here keeps it matched to the button clicks; if the value changes, the
        // slider's listener calls back into this method with the same number.
        _slider.value = num;
    }

    protected override void onShow()
    {
        base.onShow();

        // Without a model, the window keeps the zeros set by ResetView.
        if (null == data)
            return;

        _exchangeData = (MarketDiamondItemModel)data;

        _consumeDiamond.text = GlobalTool.formateMoney(_exchangeData.costMoney, GlobalTool.FormateMoneyType.TypeFloatW);
        _consumeCoin.text = GlobalTool.formateMoney(_exchangeData.costCoin, GlobalTool.FormateMoneyType.TypeFloatW);

        RewardManager.Instance.getReward(_exchangeData.rewardId, delegate (RewardData data)
        {
            _perServing = (uint)data.rewardItem.amount;
            if (data.rewardItem.type == RewardData.RewardType.Item)
            {
                ItemsManager.Instance.GetBackpackItemFromServer(data.rewardItem.itemId, delegate (ItemInfoModel y)
                {
                    // Icon paths that contain "http" load from the CDN; others are sprite names in
                    // the reward's atlas.
                    if (y.pngUrl.Contains("http"))
                    {
                        ImageEx.SetCdnImage(_ItemIcon, y.pngUrl, true);
                    }
                    else
                    {
                        ImageEx.setPic(_ItemIcon, data.rewardItem.atlas, y.pngUrl);
                    }
                    
                });
            }
            else
            {
                ImageEx.setPic(_ItemIcon, data.rewardItem.atlas, data.rewardItem.resName);
            }
        });

        _diamondPrice = _exchangeData.costMoney;

        _coinPrice = _exchangeData.costCoin;

        uint diamondCount = 0;
        uint CoinCount = 0;

        _maxValue = 0;

        _buyCount = 0;

        if (_diamondPrice != 0)
        {
            // Integer division gives the number of whole units affordable: 100 diamonds at price
            // 30 gives 3.
            diamondCount = DataModule<DataUser>.Instance.diamond / (uint)_diamondPrice;
        }

        if (_coinPrice != 0)
        {
            CoinCount = DataModule<DataUser>.Instance.coin / (uint)_coinPrice;
        }

        // A price of zero puts no limit on that currency, so only the other currency caps the
        // count. When both prices are set, the smaller count wins: 3 by diamonds and 2 by coins
        // gives 2.
        if (_diamondPrice == 0)
            _maxValue = CoinCount;
        else if (_coinPrice == 0)
            _maxValue = diamondCount;
        else if (diamondCount >= CoinCount)
            _maxValue = CoinCount;
        else
            _maxValue = diamondCount;

        // Turns the slider off when the player cannot afford even one unit.
        if (_maxValue == 0)
            _slider.enabled = false;
        else
            _slider.enabled = true;

        _slider.maxValue = _maxValue - 1;

        _buyNumber.text = (_buyCount + 1) * _perServing + "";
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
