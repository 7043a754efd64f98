/*
 * Shows the first-recharge offer: each time the window is shown it requests the first-recharge
 * packages, keeps the first one, and fills up to three reward slots from that package's parsed
 * extra-gift list. Each slot is a FirstRechargeItem bound to child objects of the prefab. Clicking
 * a slot raises a tips event, and the window handles that event itself by moving and filling a
 * shared tip panel. The buy button sends the kept package's recharge id to the payment manager; on
 * the callback it clears the new-user flag, broadcasts success and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using QWLib;
using QWData;
using QWPacket;

public partial class FirstRechargeItem
{
    public Image _bgImage;
    public Image _itemImage;
    public GameObject _goItemAddIcon;
    public QWText _itemCount;
    public Transform _transform;

    public string _desc;

    /// <summary>
    /// Finds the slot's Bg, Icon, Count and AddIcon children; the click handler is attached only if
    /// the slot root has a QWButton.
    /// </summary>
    public FirstRechargeItem(Transform transform)
    {
        _transform = transform;
        _bgImage = UITools.findChild<Image>(transform, "Bg");
        _itemImage = UITools.findChild<Image>(transform, "Icon");
        _itemCount = UITools.findChild<QWText>(transform, "Count");
        _goItemAddIcon = transform.FindChildObj("AddIcon");
        QWButton btn = transform.GetComponent<QWButton>();
        if (btn != null)
        {
            btn.onClickFunc = OnClick;
        }
    }

    /// <summary>
    /// FirstRechargeWindow.OnNotifySkillTipsClick uses this event's Pos transform and message to
    /// place and fill the tip panel; _desc is empty until SetIcon's callback has run.
    /// </summary>
    private void OnClick()
    {
        var item = new QWData.NotifySkillItemClickData();
        item.pos = _transform.Find("Pos");
        item.msg = _desc;
        QWLib.EventSystem.SendEvent(Event_UI.NotifySkillTipsClick, item);
    }

    /// <summary>
    /// Hiding disables both images and clears the count text, but showing only re-enables the
    /// images, so callers set the text again.
    /// </summary>
    public void SetVisiBle(bool isVisible)
    {
        if (isVisible)
        {
            _bgImage.enabled = true;
            _itemImage.enabled = true;
            return;
        }

        _bgImage.enabled = false;
        _itemImage.enabled = false;
        _itemCount.text = string.Empty;
    }

    /// <summary>
    /// The item data arrives asynchronously; the callback then replaces the icon, the tip text and
    /// the count text, writing the item name followed by "x" and count.
    /// </summary>
    public void SetIcon(uint itemTypeID, string count)
    {
        QWLib.ManagerBase<QWLib.ItemsManager,QWLib.IItemsManager>.Instance.GetBackpackItemFromServer(itemTypeID
                 , (o) => {
                     ImageEx.setPic(_itemImage, "Atlas/Shop/Shop", o.pngUrl);
                     _itemCount.text = string.Format("{0}x{1}", o.itemName, count);
                     _desc = o.itemDesc;
                 });
    }

    public void IsShowAddIcon(bool isShow)
    {
        _goItemAddIcon.SetActive(isShow);
    }
}
public class FirstRechargeWindow : WindowBase
{
    QWButton _btnBuy;
    QWText _txtRebate;
    List<FirstRechargeItem> _itemList;
    /// <summary>
    /// Holds null until ReqData receives a non-empty reply, and ConfirmBuy does nothing while it is
    /// null.
    /// </summary>
    VipRechargeItem _vipRechargeItem;

    Transform _transformSkillTips;
    Text _txtSkillTips;

    protected override void OnInitView()
    {
        base.OnInitView();
        _itemList = new List<FirstRechargeItem>();
        _btnBuy = _window.FindChild<QWButton>("btnPurchase");

        _btnBuy.onClickFunc = OnButtonBuy;

        _txtRebate = _window.FindChild<QWText>("Tips/Rebate");
        _transformSkillTips = _window.FindChild("SkillTips");
        _txtSkillTips = _window.FindChild<QWText>("SkillTips/Text");
        _transformSkillTips.gameObject.SetActive(false);

        // Binds slots Item1 to Item3, and each one stays hidden until package data fills it.
        for (int i = 0; i < 3; ++i)
        {
            _itemList.Add(new FirstRechargeItem(_window.FindChild(String.Format("ItemList/Item{0}", i + 1))));
            _itemList[i].SetVisiBle(false);
        }

        Register(Event_UI.NotifySkillTipsClick, OnNotifySkillTipsClick);
    }

    private void OnNotifySkillTipsClick(int id, object param)
    {
        // The panel is hidden first, so a null payload leaves it hidden.
        _transformSkillTips.gameObject.SetActive(false);
        var data = (QWData.NotifySkillItemClickData)param;

        if (!data.IsNullOrDestroyed())
        {
            _transformSkillTips.position = data.pos.position;
            _txtSkillTips.text = data.msg;
            _transformSkillTips.gameObject.SetActive(true);
        }
    }

    void OnButtonBuy()
    {
        ConfirmBuy();
    }

    void ConfirmBuy()
    {
        if (_vipRechargeItem.IsNullOrDestroyed())
            return;

        QWLib.IClientInfo clientInfo = (QWLib.MonoManagerBase<QWLib.ClientManager,QWLib.IClientManager>.Instance.client);
        var lhbType = clientInfo.firstSdkAlnonixFrom;
        bool isNewShopSwitch = false;
        // The channel defaults to the client's first SDK source. Only on iOS, and only when
        // IOS_CHARGE_SWITCH is on (default false), is the second source used.
        if (GlobalTool.IsiOS())
        {
            isNewShopSwitch = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH, false);
            if (isNewShopSwitch)
                lhbType = clientInfo.secondSdkAlnonixFrom;
            else
                lhbType = clientInfo.firstSdkAlnonixFrom;
        }
        QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.alnonix(new QWLib.RechargeItem((uint)_vipRechargeItem.rechargeId, QWLib.RechargeType.Nomarl, lhbType), (x)=>{
            DataModule<DataUser>.Instance.UserGiftInfo.isNewUser = false;
            EventSystem.SendEvent(Event_UI.NotifyFirstRechargeSuccess);
            base.onClose();
        });
    }



    protected override void onShow()
    {
        base.onShow();
        ReqData();
    }

    private void ReqData()
    {
        WaitWindow.Instance.show();
        // The wait indicator is hidden on both the empty-reply path and the success path; only the
        // first package is shown and bought.
        QWLib.ManagerBase<QWLib.VipRechargeManager,IVipRechargeManager>.Instance.ReqVipRechargeItems(VipRechargeType.FirstRecharge, false, (items) => {
                if (items.IsNullOrDestroyed() || items.Count == 0)
                {
                    WaitWindow.Instance.hide();
                    return;
                }
                _vipRechargeItem = items[0];
                InitFirstRechargeView(items[0]);
                WaitWindow.Instance.hide();
            });
    }

    private void InitFirstRechargeView(VipRechargeItem package)
    {
        if (!package.price.IsNullOrDestroyed())
        {
            _txtRebate.text = Convert.ToString(package.price);
        }

        var extraInfo = GiftExtraInfo.AnalyticGiftExtraInfoList(package.giftExtra);

        // The return at index 3 caps the view at three entries and ends the method, since nothing
        // follows the loop.
        for (int i = 0; i < extraInfo.Count; ++i)
        {
            if (i >= 3)
                return;

            var item = _itemList[i];

            // The add icon shows after slots 0 and 1 only: for i = 2, 3 < 3 is false.
            item.IsShowAddIcon(i + 1 < 3 ? true : false);

            string desc = GlobalTool.formateMoney(extraInfo[i].num, GlobalTool.FormateMoneyType.TypeChinessForShort);
            item._itemCount.text = desc;

            int type = extraInfo[i].type;
            // Types 1 and 2 get a fixed sprite and a disabled button, so they raise no tip. Type 5
            // loads its icon and tip from the item data, with the formatted amount as its count.
            // Any other type keeps only the amount text.
            if (type == 1)
            {
                item._transform.GetComponent<QWButton>().enabled = false;

                ImageEx.setPic(item._itemImage, "Atlas/Shop/Shop", "money1");
            }
            //金币
            else if (type == 2)
            {
                item._transform.GetComponent<QWButton>().enabled = false;

                ImageEx.setPic(item._itemImage, "Atlas/Shop/Shop", "gold5");
            }
            //物品 -5
            else if (type == 5)
                item.SetIcon((uint)extraInfo[i].itemTypeID, desc);

            item.SetVisiBle(true);
        }
    }

}
