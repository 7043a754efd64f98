/*
 * One row of the diamond market table. The table calls init with a MarketDiamondItemModel, then
 * show, which fills the name and both costs. The icon is resolved later through the reward manager
 * and, for item rewards, through a backpack item lookup. Clicking the row or its buy button
 * branches on canbatch. With 0, a confirmation dialog appears and OK sends one exchange request.
 * With 1, the coin and diamond balances are checked and a purchase window opens. Any other
 * canbatch value does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class MarketDiamondItem : UITableItemBase
{
    private MarketDiamondItemModel _data;
    private Transform _transForm;
    private QWButton _btnShopItem;
    private Text _txtName;
    private Image _imgItemIcon;
    private QWText _txtDiamond;
    private QWText _txtMoney;
    private QWButton _detailBtn;
    private QWButton _btnBuy;

    protected override void OnInitView()
    { 
        base.OnInitView();
        _transForm = this.transform;
        _txtName = base._transform.FindChild<Text>("ShopItem/ItemName");
        _btnShopItem = base._transform.FindChild<QWButton>("ShopItem");
        _imgItemIcon = _transform.FindChild<Image>("ShopItem/ItemIcon");
        _txtDiamond = _transform.FindChild<QWText>("ShopItem/Black/DiamondNum/Text");
        _txtMoney = _transform.FindChild<QWText>("ShopItem/Black/GoldNum/Text");
        _detailBtn = _transform.FindChild<QWButton>("ShopItem/BtnDetails");
        _btnBuy = this._transform.FindChild<QWButton>("ShopItem/BtnBuy");
        // This row type always hides the details button and the discount badge.
        _detailBtn.gameObject.SetActive(false);
        SetDiscountVisible(false);
        // The costs read "0" until show fills them in.
        ResetView();
    }

    private void ResetView()
    {
        _txtMoney.text = "0";
        _txtDiamond.text = "0";
    }

    protected override void AddEventListeners()
    {
        // The whole row and the buy button share one handler.
        _btnShopItem.onClickFunc = this.OnShopItemClick;
        _btnBuy.onClickFunc = this.OnShopItemClick;
    }

    private void SetDiscountVisible(bool bShow)
    {
        this._transform.Find("ShopItem/Discount").gameObject.SetActive(bShow);
    }

    public override void Clear()
    {
        // After Clear, show does nothing, so the labels keep whatever they last displayed.
        _data = null;
    }

    public override void init(object data)
    {
        _data = (MarketDiamondItemModel)data;
    }

    public override void show()
    {
        if (_data != null)
        {
            _txtName.text = _data.name;
            // costMoney goes in the diamond label and costCoin in the gold label. The balance
            // checks pair them the same way: diamond against costMoney, coin against costCoin.
            _txtDiamond.text = GlobalTool.formateMoney(_data.costMoney, GlobalTool.FormateMoneyType.TypeFloatW);
            _txtMoney.text = GlobalTool.formateMoney(_data.costCoin, GlobalTool.FormateMoneyType.TypeFloatW);
            // The icon is set asynchronously when OnGetReward runs, so it can appear after the
            // texts.
            ManagerBase<RewardManager, IRewardManager>.Instance.getReward(_data.rewardId, OnGetReward);
            return;
        }
    }

    private void OnShopItemClick()
    {
        // The Cancel button gets a null callback and only closes the dialog. OK runs
        // ConfirmBuyItem. The prompt is a language string formatted with the item name.
        if (_data.canbatch == 0)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(LanguageKeyDefine.Cancel), null);
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(LanguageKeyDefine.OK), ConfirmBuyItem);
            MessageNotify.Instance.showNotify(string.Format(LanguageManager.getValueEx(10150011), _data.name), string.Empty, false, true);
        }
        else if (_data.canbatch == 1)
        {
            // Coin is checked first, so when both balances are short only the coin shortfall toast
            // appears.
            if ((long)DataModule<DataUser>.Instance.coin < this._data.costCoin)
            {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(2053));
            }
            else if ((long)DataModule<DataUser>.Instance.diamond < this._data.costMoney)
            {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(2054));
            }
            else
            {
                // The model is passed to the purchase window, which handles the rest of the buy.
                WindowManager.AddWindow<MarketItemBuyWindow>(CreateWinMode.KeepCurWin, true, true, this._data);
            }
        }
    }

    /// <summary>
    /// Balances are checked again when OK is pressed. The wait window shown here is hidden by the
    /// panel's exchange-result event handler. Both costs must be covered; for example, enough coin
    /// but too few diamonds gives the diamond toast.
    /// </summary>
    private void ConfirmBuyItem()
    {
        if ((long)DataModule<DataUser>.Instance.coin >= this._data.costCoin)
        {
            if ((long)DataModule<DataUser>.Instance.diamond >= this._data.costMoney)
            {
                WaitWindow.Instance.show();
                MonoManagerBase<ExchangeManager, IExchangeManager>.Instance.ReqExchangeItem(this._data.exchangeId, 0);
            }
            else
            {
                ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(2054));
            }
        }
        else
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(2053));
        }
    }

    /// <summary>
    /// For item rewards, the backpack item's pngUrl is loaded from the CDN when it contains "http".
    /// Otherwise it is used as a sprite name in the reward's atlas. Non-item rewards use the
    /// reward's own atlas and resName directly.
    /// </summary>
    private void OnGetReward(RewardData data)
    {
        if (data.rewardItem.type == RewardData.RewardType.Item)
        {
            ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(data.rewardItem.itemId, delegate(ItemInfoModel y)
            {
                if (y.pngUrl.Contains("http"))
                {
                    ImageEx.SetCdnImage(this._imgItemIcon, y.pngUrl, true, true, null);
                }
                else
                {
                    ImageEx.setPic(this._imgItemIcon, data.rewardItem.atlas, y.pngUrl);
                }
            });
        }
        else
        {
            ImageEx.setPic(this._imgItemIcon, data.rewardItem.atlas, data.rewardItem.resName);
        }
    }
}
