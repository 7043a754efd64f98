/*
 * Drives one purchasable gift package entry, with three reward slots, a price, an original-price
 * text and a buy button or sold-out marker. InitView must run first to look up these children and
 * hide every slot. SetRechargeItem then stores the package, fills slots from its parsed gift
 * extras, and picks the buy button or the sold-out marker from the purchase counts. Pressing buy
 * reads the stored package, so it relies on SetRechargeItem having run; it passes a RechargeItem
 * to the manager together with wb, which raises BoughtCallBack.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using QWData;
using QWLib;

/// <summary>
///  比如:新春大礼包中的每一个item 
/// </summary>
public partial class NovicePackageItem : QWMonoBehaviour
{
    private QWText _txtOriginal;
    private QWText _txtPrice;
    private QWButton _btnBuy;
    private GameObject _goSoldOut;
    private List<PackageItem> _itemList;
    private VipRechargeItem _package;
    public Action BoughtCallBack;

    /// <summary>       
    ///  比如:新春大礼包中的每一个item        
    /// </summary>  
    public void InitView()
    {
        _txtPrice = _transform.FindChild<QWText>("Price");
        _txtOriginal = _transform.FindChild<QWText>("Original");
        // Exactly three slots, Item1 to Item3 under ItemList, are built; ShowGiftInfo caps its
        // loop at 3 to match, so gift entries past the third are never shown.
        _itemList = new List<PackageItem>();
        for (int i = 0; i < 3; i++)
        {
            _itemList.Add(new PackageItem(base.transform.FindChild(string.Format("ItemList/Item{0}", i + 1))));
            _itemList[i].SetVisiBle(false);
        }
        _btnBuy = _transform.FindChild<QWButton>("btnPurchase");
        _btnBuy.onClickFunc = OnButtonBuy;
        _goSoldOut = _transform.FindChild("SoldOut").gameObject;
    }

    private void OnButtonBuy()
    {
        ConfirmBuy();
    }

    /// <summary>
    /// 确认购买
    /// </summary>
    private void ConfirmBuy()
    {
        IClientInfo client = MonoManagerBase<ClientManager, IClientManager>.Instance.client;
        // Outside iOS this first SDK index is the one used.
        int index = client.firstSdkAlnonixFrom;

        if (GlobalTool.IsiOS())
        {
            // On iOS the second SDK index is used only when IOS_CHARGE_SWITCH is on; otherwise the
            // first is kept.
            bool isOpenSwitch = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH, false);
            if (isOpenSwitch == false)
            {
                index = client.firstSdkAlnonixFrom;
            }
            else
            {
                index = client.secondSdkAlnonixFrom;
            }
        }

        // Reads _package.rechargeId, so SetRechargeItem must have set _package first; the request
        // uses the Nomarl type, the index chosen above, an empty string and zero.
        MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.alnonix(new RechargeItem((uint)_package.rechargeId, RechargeType.Nomarl, index, string.Empty, 0), wb);
    }

    public void SetRechargeItem(VipRechargeItem rechargeItem)
    {
        // A null package returns at once and leaves the slots, buttons and texts showing whatever
        // they last held.
        if (rechargeItem == null)
        {
            return;
        }
        _package = rechargeItem;
        ShowGiftInfo();
        SetButton();
        //已经购买的信息 和按钮信息 
        _txtOriginal.text = string.Format(LanguageManager.getValueEx(10500040), _package.field1);
    }

    #region 内部逻辑处理 

    private void ShowGiftInfo()
    {
        // The package's giftExtra is parsed into a list whose entries drive the slots in order.
        List<GiftExtraInfo> giftExtraInfoList = GiftExtraInfo.AnalyticGiftExtraInfoList(_package.giftExtra);
        int type = 0;
        // Runs to the shorter of the list and three: with two entries only Item1 and Item2 are
        // filled, and Item3 is not touched.
        for (int i = 0; i < giftExtraInfoList.Count && i < 3; i++)
        {
            PackageItem packageItem = _itemList[i];
            string count = GlobalTool.formateMoney(giftExtraInfoList[i].num, GlobalTool.FormateMoneyType.TypeChinessForShort);
            packageItem.itemCount.text = count;
            type = giftExtraInfoList[i].type;
            // Types 1 and 2 use fixed shop icons and disable the slot's button. Type 5 loads its
            // icon from the server and enables the button for its tip. Any other type shows only
            // the count.
            if (type == 1)
            {
                ImageEx.setPic(packageItem.itemImage, "Atlas/Shop/Shop", "money1");
                packageItem.transform.GetComponent<QWButton>().enabled = false;
            }
            else if (type == 2)
            {
                ImageEx.setPic(packageItem.itemImage, "Atlas/Shop/Shop", "gold5");
                packageItem.transform.GetComponent<QWButton>().enabled = false;
            }
            else if (type == 5)
            {
                packageItem.transform.GetComponent<QWButton>().enabled = true;
                // For type 5 the count text set above is replaced once the server reply arrives.
                SetIcon(packageItem, (uint)giftExtraInfoList[i].itemTypeID, count);
            }
            packageItem.SetVisiBle(true);
        }
    }

    private void SetIcon(PackageItem packageItem, uint itemTypeID, string count)
    {
        // The callback can run after this method returns, so the slot shows the plain count until
        // then.
        ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(itemTypeID, (o) =>
        {
            ImageEx.setPic(packageItem.itemImage, "Atlas/Shop/Shop", o.pngUrl);
            // For example, an item named Sword with count 10 shows "Swordx10".
            packageItem.itemCount.text = string.Format("{0}x{1}", o.itemName, count);
            // Stored for the slot's OnClick tip; it stays unset until the reply arrives.
            packageItem.desc = o.itemDesc; 
        });
    }

    private void SetButton()
    {
        // Bought 0 of 1 shows the buy button; bought 1 of 1 hides it and shows the sold-out
        // marker.
        bool isShowBuyButton = _package.boughtNum < _package.buyNum;
        _txtPrice.text = string.Format(LanguageManager.getValueEx(10500041), _package.price);
        _btnBuy.gameObject.SetActive(isShowBuyButton);
        _goSoldOut.SetActive(!isShowBuyButton);
    }

    /// <summary>
    /// 购买成功回调
    /// </summary>
    /// <param name="x"></param>
    private void wb(RechargeItem x)
    {
        // Runs BoughtCallBack only when a handler is attached.
        if (BoughtCallBack != null) BoughtCallBack(); 
    }

    #endregion 

    /// <summary>
    /// 每个子item
    /// </summary>
    private partial class PackageItem
    {
        public Image bgImage;
        public Image itemImage;
       
        public QWText itemCount;

        public Transform transform;

        public string desc; 

        /// <summary>
        /// The slot's children are found by name; the click handler is hooked up only when the slot
        /// has a QWButton.
        /// </summary>
        public PackageItem(Transform transform)
        {
            this.transform = transform;
            bgImage = UITools.findChild<Image>(transform, "Bg");
            itemImage = UITools.findChild<Image>(transform, "Icon");
            itemCount = UITools.findChild<QWText>(transform, "Count");
            QWButton btn = transform.GetComponent<QWButton>();
            if (btn != null)
            {
                btn.onClickFunc = OnClick;
            }
        }

        /// <summary>
        /// Hiding also clears the count text; showing does not set it back, so ShowGiftInfo writes
        /// the count before making the slot visible.
        /// </summary>
        public void SetVisiBle(bool isVisible)
        {
            if (isVisible)
            {
                bgImage.enabled = true;
                itemImage.enabled = true;
            }
            else
            {
                bgImage.enabled = false;
                itemImage.enabled = false;
                itemCount.text = string.Empty;
            }
        }

        private void OnClick()
        {
            // The tip is anchored at the slot's Pos child and carries desc, which only type 5
            // slots fill from the server.
            NotifySkillItemClickData data = new NotifySkillItemClickData();
            data.pos = this.transform.Find("Pos");
            data.msg = desc;
            EventSystem.SendEvent(Event_UI.NotifySkillTipsClick, data);
        }
    }
}
