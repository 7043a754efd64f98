 

/*
 * Drives a buy-or-sell dialog for one backpack item. onShow reads the BackpackItemTradingModel
 * passed as window data, and InitData fills the labels for the chosen direction. InitTradingInfo
 * then sets the currency, the unit price and the largest tradable count; it runs at once, or after
 * the item's detail model has loaded. The minus and plus buttons and the slider all go through
 * SetInputNum, which keeps _selCount, the slider and the total cost in step. The trade button asks
 * for confirmation before a sell but sends a buy request straight away, and each response event
 * closes the window on a zero result or shows a toast otherwise.
 */
using DG.Tweening;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using QWData;
using QWLib;

using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine;
public class BackpackItemTradingWindow : WindowBase
{
    private QWText _title; // title
    private Image _itemIcon; //道具icon
    private QWText _itemName; //道具名字
    private QWText _itemNum; //道具数量
    private QWText _tradingNumTitle; // 购买数量Title
    private QWText _tradingNum; // 购买数量
    private QWText _priceTitle; // 购买价格Title
    private QWText _price; // 购买价格
    private Image _priceCurrencyIcon;

    private QWButton _btnSub; // 购买数量减
    private QWButton _btnAdd; // 购买数量加
    private Slider _slider; // 购买 滑动条

    private Image _tradingValueCurrencyIcon;
    private QWText _tradingValueTitle; // 交易费用Title
    private QWText _tradingValue; // 交易费用

    private QWButton _btnTrading; // 购买or出售

    /// <summary>
    /// Quantity currently chosen; it is only changed through SetInputNum.
    /// </summary>
    private uint _selCount = 0;
    /// <summary>
    /// Upper bound for the quantity: the owned count when selling, the affordable count when
    /// buying; it is also used as the slider maximum.
    /// </summary>
    private uint _maxCount = 0;

    private BackpackItemTradingModel _tradingModel;
    private BackpackItemInfoModel _itemInfoModel;
    private BackpackItemInfoDetailModel _itemInfoDetailModel;

    private Currency _currency;

    protected override void OnInitView() 
    {
        base.OnInitView();

        this._title = _window.FindChild<QWText>("backGround/WinBack/Title/Name", false);

        this._itemIcon = _window.FindChild<Image>("ItemInfo/Icon", false);
        this._itemName = _window.FindChild<QWText>("ItemInfo/Name", false);

        this._itemNum = _window.FindChild<QWText>("ItemInfo/ItemNum", false);
        this._tradingNumTitle = _window.FindChild<QWText>("ItemInfo/Num/QWText", false);
        this._tradingNum = _window.FindChild<QWText>("ItemInfo/Num/Text", false);

        this._priceTitle = _window.FindChild<QWText>("ItemInfo/Price/QWText", false);
        this._price = _window.FindChild<QWText>("ItemInfo/Price/Text", false);
        this._priceCurrencyIcon = _window.FindChild<Image>("ItemInfo/Price/CurrencyIcon", false);

        this._btnSub = _window.FindChild<QWButton>("TradingInfo/BtnSub", false);
        this._btnAdd = _window.FindChild<QWButton>("TradingInfo/BtnAdd", false);
        this._slider = _window.FindChild<Slider>("TradingInfo/Slider", false);
        this._tradingValueCurrencyIcon = _window.FindChild<Image>("TradingInfo/Value/Icon", false);
        this._tradingValueTitle = _window.FindChild<QWText>("TradingInfo/Value/QWText", false);
        this._tradingValue = _window.FindChild<QWText>("TradingInfo/Value/Text", false);

        this._btnTrading = _window.FindChild<QWButton>("BtnTrading", false);

        // Both price labels show 0 until InitTradingInfo fills them, which may wait for the detail
        // model to load.
        ResetView();
    }

    private void ResetView()
    {
        this._price.text = "0";
        this._tradingValue.text = "0";
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();

        // Both response events are registered whatever the trade direction; each handler casts
        // param to its own result type.
        Register(Event_Backpack.OnRecvSellBackpackItemResponse, OnRecvSellBackpackItemResponse);
        Register(Event_Backpack.OnRecvBuyBackpackItemResponse, OnRecvBuyBackpackItemResponse);

        this._btnSub.onClickFunc = OnBtnSubClick;
        this._btnAdd.onClickFunc = OnBtnAddClick;

        // Dragging the slider goes through the same SetInputNum path as the buttons.
        this._slider.onValueChanged.AddListener(OnValueChanged);

        this._btnTrading.onClickFunc = OnBtnTradingClick;
    }

    protected override void onShow() 
    {
        base.onShow();

        // The window data must be a BackpackItemTradingModel, because the explicit cast throws
        // InvalidCastException for any other type.
        this._tradingModel = (BackpackItemTradingModel)this.data;

        this._itemInfoModel = this._tradingModel.backpackInfoModel;

        InitData();
    }

    private void InitData() 
    {
        this._itemName.text = this._itemInfoModel.itemName;

        this._itemNum.text = this._itemInfoModel.itemNum + "";

        ImageEx.setPic(this._itemIcon, "Atlas/Shop/Shop", this._itemInfoModel.itemIcon);

        // The title and the three captions take one set of text ids for buying and another for
        // selling.
        if (!this._tradingModel.isSell)
        {
            this._title.text = LanguageManager.getValueEx(10190006);
            this._tradingNumTitle.text = LanguageManager.getValueEx(10190009);
            this._priceTitle.text = LanguageManager.getValueEx(10190011);
            this._tradingValueTitle.text = LanguageManager.getValueEx(10190010);

        } else {
            this._title.text = LanguageManager.getValueEx(10190005);
            this._tradingNumTitle.text = LanguageManager.getValueEx(10190007);
            this._priceTitle.text = LanguageManager.getValueEx(10190012);
            this._tradingValueTitle.text = LanguageManager.getValueEx(10190008);
        }

        // If the detail model (prices and currency types) is not loaded yet, it is requested, and
        // InitTradingInfo runs from the callback instead.
        if (!this._itemInfoModel.itemInfoDetailModel.IsNullOrDestroyed())
        {
            this.InitTradingInfo();
        } else {
            this._itemInfoModel.GetBackpackItemInfoDetailModel(item =>
            {
                this.InitTradingInfo();
            });
        }
    }

    private Currency InitCurrency(bool isSell, BackpackItemInfoDetailModel model)
    {
        Currency currency = default(Currency);

        if (isSell)
        {
            // Selling is priced in the item's sell currency and buying in its buy currency, so the
            // two can differ.
            currency = Currency.getCurrency(model.sellCurrencyType);
        } else {
            currency = Currency.getCurrency(model.buyCurrencyType);  
        }

        return currency;
        
    }

    private void InitTradingInfo() 
    {
        this._itemInfoDetailModel = this._itemInfoModel.itemInfoDetailModel;

        this._currency = InitCurrency(this._tradingModel.isSell, this._itemInfoModel.itemInfoDetailModel);

        ImageEx.setPic(this._priceCurrencyIcon, this._currency.atlas, this._currency.resImage);
        ImageEx.setPic(this._tradingValueCurrencyIcon, this._currency.atlas, this._currency.resImage);

        if (this._tradingModel.isSell)
        {
            // When selling, the cap is simply how many of the item are owned.
            this._price.text = this._itemInfoDetailModel.sellPrice + "";

            this._maxCount = this._itemInfoModel.itemNum;
        } else {
            this._price.text = this._itemInfoDetailModel.buyPrice + "";

            // Starts from the coin balance, so a currency type not matched below logs an error and
            // still uses coins.
            uint value = QWData.DataModule<DataUser>.Instance.coin;

            Currency.CurrencyType currencyType = this._currency.type;

            switch (currencyType)
            {
                case Currency.CurrencyType.Diamond:
                    value = QWData.DataModule<DataUser>.Instance.diamond;
                    break;
                case Currency.CurrencyType.Ticket:
                    value = QWData.DataModule<DataUser>.Instance.lottery;
                    break;
                case Currency.CurrencyType.Coin:
                    value = QWData.DataModule<DataUser>.Instance.coin;
                    break;
                default:
                    QWDebug.Error("Un Handing type");
                    break;
            }

            // Integer division rounds down to whole items, e.g. 250 diamonds at a buyPrice of 30
            // gives a maximum of 8.
            this._maxCount = value / this._itemInfoDetailModel.buyPrice;
        }

        this._slider.maxValue = this._maxCount;

        // Each opening starts at a quantity of 0, which also writes a total of 0.
        SetInputNum(0);
    }

    private void OnBtnSubClick()
    {
        // At 0 the count stays 0, and calling SetInputNum again still refreshes the display.
        if (this._selCount > 0) 
        {
            SetInputNum(this._selCount - 1);
        } else {
            SetInputNum(this._selCount);
        }
    }

    private void OnBtnAddClick()
    {
        uint count = this._selCount;

        count = this._selCount + 1;
        // Clamps to the cap, so with a cap of 0 the count stays 0.
        if (count > this._maxCount) {
            count = this._maxCount;
        }

        SetInputNum(count);
    }

    private void OnValueChanged(float value)
    {
        // The float is truncated toward zero, e.g. 3.9 becomes 3.
        SetInputNum((uint)value);
    }

    private void SetInputNum(uint num)
    {
        // Ignores input until InitTradingInfo has stored the detail model, since the price is
        // needed for the total.
        if (this._itemInfoDetailModel.IsNullOrDestroyed()) return;

        this._selCount = num;

        // Setting the slider can raise onValueChanged again, but with the same whole number, so
        // the call repeats once at most and stops.
        this._slider.value = num;

        this._tradingNum.text = num + "";

        if (this._tradingModel.isSell)
        {
            // Total is unit price times quantity, e.g. a sellPrice of 15 and a count of 4 shows
            // 60.
            this._tradingValue.text = this._itemInfoDetailModel.sellPrice * num + "";

            return;
        } else {
            this._tradingValue.text = this._itemInfoDetailModel.buyPrice * num + "";
        }
    }

    private void OnRecvSellBackpackItemResponse(int id, object param)
    {
        SellBackpackItemResultInfo info = (SellBackpackItemResultInfo)param;

        // A result of 0 means success: a toast is shown and the window closes.
        if (info.result == 0)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10180082));
            onClose();
            return;
        }

        // A failure code is itself used as a text id; if no text exists, a generic message is
        // formatted with the code number.
        string message = LanguageManager.getValueEx(info.result);

        if (string.IsNullOrEmpty(message))
        {
            message = string.Format(LanguageManager.getValueEx(10180013), info.result);
        }

        TipsManager.Instance.CreateToast(message);
    }

    private void OnRecvBuyBackpackItemResponse(int id, object param)
    {
        BuyBackpackItemResultInfo info = (BuyBackpackItemResultInfo)param;

        if (info.result == 0)
        {
            // Buy results only tell success from failure, and every non-zero code shows the same
            // message.
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(2068));
            this.onClose();
        }
        else
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(2069));
        }
    }

    private void OnBtnTradingClick()
    {
        // A quantity of 0 shows a notice and sends no request.
        if (this._selCount == 0) 
        {
            MessageNotify.Instance.showMessageNotify(10190015, null);
            return;
        }

        if (this._tradingModel.isSell) 
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
            // Selling needs confirmation, and only the OK button's OnComfirmSell sends the
            // request.
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), OnComfirmSell);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10190002), string.Empty, false, true);

        } else {
            // Buying sends its request at once, with no confirmation step.
            BackpackManager.Instance.ReqBuyBackpackItem(this._itemInfoModel.itemId, this._selCount);
        }

    }

    private void OnComfirmSell()
    {
        // Sends the quantity as it stands when OK is pressed.
        BackpackManager.Instance.ReqSellBackpackItem(this._itemInfoModel.itemId, this._selCount);
    }
     
}
