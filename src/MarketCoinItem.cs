/*
 * Shows one recharge pack as a shop table row. OnInitView looks up the child widgets once. init
 * stores a VipRechargeItem, and show fills the row's name, unit price, gift line, icon, price,
 * badge and currency icon from it. The details button builds a multi-line gift text from the
 * pack's giftExtra, looking up item names from the server, then caches the text and shows it in a
 * popup. Tapping the row or the buy button starts a purchase, with the channel picked by platform
 * and a switch.
 */
using QWData;
using QWLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarketCoinItem : UITableItemBase
{
    /// <summary>
    /// Pack being shown; show does nothing while this is null.
    /// </summary>
    private VipRechargeItem _data;

    private Transform _transForm;

    private QWButton _btnShopItem;

    private Image _imgStatus;

    private Text _txtDiscount;

    private Image _imgItemIcon;

    private Text _txtItemName;

    private Text _txtGiftMsg;

    private Image _imgCurrencyIcon;

    private QWText _txtMoney;

    private Text _txtUnitPrice;

    private QWButton _detailBtn;

    /// <summary>
    /// Gift lines built up by GetGiftMsg. String concatenation treats null as empty, so the first
    /// += starts the text.
    /// </summary>
    private string _detailMsg;

    private QWButton _btnBuy;

    /// <summary>
    /// The finished detail text with its trailing newline trimmed. Once set, later clicks show it
    /// without asking the server again.
    /// </summary>
    private string _contentMsg;

    protected override void OnInitView()
    {
        base.OnInitView();
        this._transForm = base.transform;
        this._btnShopItem = _transform.FindChild<QWButton>("ShopItem", false);
        this._imgStatus = _transform.FindChild<Image>("ShopItem/Status", false);
        this._txtDiscount = _transform.FindChild<Text>("ShopItem/Discount/Text", false);
        this._imgItemIcon = _transform.FindChild<Image>("ShopItem/ItemIcon", false);
        this._txtItemName = _transform.FindChild<Text>("ShopItem/ItemName", false);
        this._txtGiftMsg = _transform.FindChild<Text>("ShopItem/GiftMsg", false);
        this._imgCurrencyIcon = _transform.FindChild<Image>("ShopItem/Black/CurrencyIcon", false);
        this._txtMoney = _transform.FindChild<QWText>("ShopItem/Black/Money/Text", false);
        this._txtUnitPrice = _transform.FindChild<Text>("ShopItem/UnitPrice", false);
        this._detailBtn = _transform.FindChild<QWButton>("ShopItem/BtnDetails", false);
        this._btnBuy = _transform.FindChild<QWButton>("ShopItem/BtnBuy", false);
        // The discount badge starts hidden; only SetDiscount turns it back on.
        this._transform.Find("ShopItem/Discount").gameObject.SetActive(false);
        this.ResetView();
    }

    private void ResetView()
    {
        this._txtMoney.text = "0";
        this._txtUnitPrice.text = "0";
    }

    protected override void AddEventListeners()
    {
        // The whole row and the buy button share one handler, so both start the same purchase.
        this._btnShopItem.onClickFunc = new Action(this.OnShopItemClick);
        this._btnBuy.onClickFunc = new Action(this.OnShopItemClick);
        this._detailBtn.onClickFunc = new Action(this.OnDetailBtnClick);
    }

    private void OnDetailBtnClick()
    {
        // Disables the button while the detail text is built, which may wait on a server reply;
        // ShowDetailMsg enables it again.
        this._detailBtn.SetEnable(false, false);
        this.GetGiftMsg();
    }

    private void GetGiftMsg()
    {
        if (!this._contentMsg.IsNullOrEmpty())
        {
            this.ShowDetailMsg();
            return;
        }
        // Entries of type 5 name an item type whose name must come from the server. Types 1, 2 and
        // 3 map straight to localized labels. Other types add no line.
        List<GiftExtraInfo> list = GiftExtraInfo.AnalyticGiftExtraInfoList(this._data.giftExtra);
        List<uint> list2 = new List<uint>();
        List<GiftExtraInfo> list3 = new List<GiftExtraInfo>();
        if (list == null || list.Count <= 0)
        {
            return;
        }
        foreach (GiftExtraInfo current in list)
        {
            if (current.type == 5)
            {
                // list2 and list3 grow together, so index i in one matches index i in the other.
                list2.Add((uint)current.itemTypeID);
                list3.Add(current);
                continue;
            }
            string str = string.Empty;
            if (current.type == 1)
            {
                str = LanguageManager.getValueEx(2048);
            }
            else if (current.type == 2)
            {
                str = LanguageManager.getValueEx(2047);
            }
            else if (current.type == 3)
            {
                str = LanguageManager.getValueEx(2049);
            }
            if (!str.IsNullOrEmpty())
            {
                // A type-1 entry with num 500 adds "500" plus the label for id 2048, then a
                // newline.
                this._detailMsg += string.Format("{0}{1}", current.num, str) + "\n";
            }
        }
        // The callback reads list3[i] for item[i], so it relies on the server returning items in
        // the order their ids were sent.
        ItemsManager.Instance.GetBackpackItemsFromServer(list2, delegate(List<ItemInfoModel> item)
        {
            if (!item.IsNullOrDestroyed())
            {
                for (int i = 0; i < item.Count; i++)
                {
                    GiftExtraInfo giftExtraInfo = list3[i];
                    if (item[i].itemClass == ItemClass.TimeLimited)
                    {
                        // 86400 is the number of seconds in a day, so a lifeCycle of 259200 shows
                        // as "3" followed by the localized unit text.
                        string str = (item[i].lifeCycle / 86400u).ToString();

                        this._detailMsg += string.Format("{0}{1}{2}", item[i].itemName, str, LanguageManager.getValueEx(2084)) + " X" + giftExtraInfo.num + "\n";
                    }
                    else
                    {
                        this._detailMsg += string.Format("{0}", item[i].itemName) + " X" + giftExtraInfo.num + "\n";
                    }
                }
                // The popup opens only after the server lines are added, so type 1-3 lines come
                // first and item lines after them.
                this.ShowDetailMsg();
            }
        });
    }

    private void ShowDetailMsg()
    {
        this._detailBtn.SetEnable(true, true);
        // Caches the text without its trailing newline and keeps _detailMsg, so later clicks reuse
        // _contentMsg.
        this._contentMsg = this._detailMsg.TrimEnd("\n".ToCharArray());
        // The popup gets a single confirm button and uses the pack name as its title.
        MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2003), null);
        MessageNotify.Instance.showNotify(this._contentMsg, this._data.name, false, true);
    }

    public override void Clear()
    {
        // The data reference and the cached detail text are dropped here. The widgets keep their
        // last content until the next show.
        this._data = null;
        this._contentMsg = null;
        this._detailMsg = null;
    }

    public override void init(object data)
    {
        // A pooled entry gets init again for another pack without Clear, so the cached detail
        // text of the previous pack is dropped here too.
        this._data = (VipRechargeItem)data;
        this._contentMsg = null;
        this._detailMsg = null;
    }

    public override void show()
    {
        if (this._data == null)
        {
            return;
        }
        // Every "W" in the pack name is replaced with the localized text for id 2048 + 60 (2108).
        this._txtItemName.text = this._data.name.Replace("W", LanguageManager.getValueEx(2108));
        this._txtUnitPrice.gameObject.SetActive(this._data.type == VipRechargeType.NewGoin);
        this._txtUnitPrice.text = string.Format(LanguageManager.getValueEx(10150007), 1, this._data.unitPrice);
        // This second SetActive call overrides the one before it, so the unit price shows only
        // when unitPrice is non-zero.
        this._txtUnitPrice.gameObject.SetActive(this._data.unitPrice != 0);
        this.SetGift(this._data.giftExtra);
        this.SetIcon(this._data.icon);
        this.SetPrice(this._data.price);
        this.SetStatus(this._data.status);
        this.SetCurrencyIcon();
        List<GiftExtraInfo> list = GiftExtraInfo.AnalyticGiftExtraInfoList(this._data.giftExtra);
        // The details button appears only when giftExtra parses to more than one entry, the same
        // point at which SetGift shows a gift line.
        if (list.Count > 1)
        {
            this._detailBtn.gameObject.SetActive(true);
        }
        else
        {
            this._detailBtn.gameObject.SetActive(false);
        }
    }

    private void SetGift(string strGift)
    {
        string msg = string.Empty;
        // Hides the gift line at the start, so a pack with no usable second entry leaves it
        // hidden.
        this.ShowGift(msg);
        try
        {
            List<GiftExtraInfo> list = GiftExtraInfo.AnalyticGiftExtraInfoList(strGift);
            if (list != null && list.Count > 1)
            {
                // Only the second parsed entry (index 1) feeds the one-line summary; the full list
                // appears only in the details popup.
                GiftExtraInfo giftExtra = list[1];
                if (giftExtra.type == 5)
                {
                    // For an item entry the line appears once the server callback runs. If the
                    // item comes back missing, msg stays empty and the line stays hidden.
                    ItemsManager.Instance.GetBackpackItemFromServer((uint)giftExtra.itemTypeID, delegate(ItemInfoModel item)
                    {
                        if (!item.IsNullOrDestroyed())
                        {
                            msg = string.Format("{0}{1}{2}", LanguageManager.getValueEx(10150008), giftExtra.num, item.itemName);
                        }
                        this.ShowGift(msg);
                    });
                }
                else
                {
                    string text = string.Empty;
                    if (giftExtra.type == 1)
                    {
                        text = LanguageManager.getValueEx(2048);
                    }
                    else if (giftExtra.type == 2)
                    {
                        text = LanguageManager.getValueEx(2047);
                    }
                    else if (giftExtra.type == 3)
                    {
                        text = LanguageManager.getValueEx(2049);
                    }
                    if (!text.IsNullOrEmpty())
                    {
                        msg = string.Format("{0}{1}{2}", LanguageManager.getValueEx(10150008), giftExtra.num, text);
                    }
                    this.ShowGift(msg);
                }
            }
        }
        catch (Exception ex)
        {
            // A parse or lookup error is logged and the gift line stays hidden.
            UnityEngine.Debug.LogError(ex.Message);
        }
    }

    private void ShowGift(string value)
    {
        if (value.IsNullOrEmpty())
        {
            this._txtGiftMsg.transform.gameObject.SetActive(false);
        }
        else
        {
            this._txtGiftMsg.transform.gameObject.SetActive(true);
            this._txtGiftMsg.text = value;
        }
    }

    private void SetCurrencyIcon()
    {
        // The currency icon is always the same sprite from the common atlas.
        ImageEx.setPic(this._imgCurrencyIcon, "Atlas/Common/Common2", "Icon_RMB");
    }

    private void SetIcon(string icon)
    {
        if (icon.IsNullOrEmpty())
        {
            this._imgItemIcon.gameObject.SetActive(false);
        }
        else
        {
            this._imgItemIcon.gameObject.SetActive(true);
            // An icon value that starts with "https" or "http" loads from that URL through the CDN
            // loader. Any other value is used as a sprite name in the shop atlas.
            if (icon.StartsWith("https"))
            {
                ImageEx.SetCdnImage(this._imgItemIcon, icon, true, true, null);
            }
            else
            {
                if (icon.StartsWith("http"))
                {
                    ImageEx.SetCdnImage(this._imgItemIcon, icon, true, true, null);
                    return;
                }
                ImageEx.setPic(this._imgItemIcon, "Atlas/Shop/Shop", icon);
            }
        }
    }

    private void SetPrice(int price)
    {
        // The price is shown as the integer followed by a localized suffix, for example 30 becomes
        // "30" plus the text for id 10150006.
        this._txtMoney.text = price.ToString() + LanguageManager.getValueEx(10150006);
    }

    private void SetStatus(int status)
    {
        // Status 2 shows the recommend badge and status 3 shows the hot badge. Any other value
        // hides the badge.
        if (status == 2)
        {
            this._imgStatus.gameObject.SetActive(true);
            ImageEx.setPic(this._imgStatus, "Atlas/Shop/Shop", "Font_Recommend");
            return;
        }
        if (status != 3)
        {
            this._imgStatus.gameObject.SetActive(false);
            return;
        }
        this._imgStatus.gameObject.SetActive(true);
        ImageEx.setPic(this._imgStatus, "Atlas/Shop/Shop", "Font_Hot");
    }

    private void SetDiscount(string value)
    {
        // An empty value or "0" hides the whole badge (the text's parent), not just the text.
        if (value.IsNullOrEmpty())
        {
            this._txtDiscount.transform.parent.gameObject.SetActive(false);
            return;
        }
        if (value.Equals("0"))
        {
            this._txtDiscount.transform.parent.gameObject.SetActive(false);
            return;
        }
        this._txtDiscount.transform.parent.gameObject.SetActive(true);
        this._txtDiscount.text = string.Format("{0}", value);
    }

    private void OnShopItemClick()
    {
        this.ConfirmBuyItem();
    }

    private void ConfirmBuyItem()
    {
        IClientInfo client = ClientManager.Instance.client;
        int channelType;
        // On iOS, the IOS_CHARGE_SWITCH flag (false when unset) selects the second SDK channel.
        // Every other case uses the first.
        if (GlobalTool.IsiOS())
        {
            if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH, false))
            {
                channelType = client.secondSdkAlnonixFrom;
            }
            else
            {
                channelType = client.firstSdkAlnonixFrom;
            }
        }
        else
        {
            channelType = client.firstSdkAlnonixFrom;
        }
        // The pack's rechargeId and the chosen channel go to ObdalixManger.Instance.alnonix as a
        // RechargeItem with an empty string and zero for the last two arguments.
        ObdalixManger.Instance.alnonix(new RechargeItem((uint)this._data.rechargeId, RechargeType.Nomarl, channelType, string.Empty, 0));
    }
}
