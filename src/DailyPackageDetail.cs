/*
 * Shows the details of one daily package chosen in a list of toggles. onAwake caches the panel's
 * child widgets and builds three gift slots, and onStart subscribes to the toggle-change and
 * slot-tooltip events. On a toggle change the panel looks up the recharge item by rechargeId and
 * either fills the view through SetData and ShowGiftExtra or shows the empty view. Slot clicks
 * broadcast a tooltip event that this same panel handles by moving its single tooltip to the slot.
 * The stored _vipRechargeItem links the shown package to the buy button, which hands its
 * rechargeId to the owner's CallBuyDailyPackage.
 */
using QWData;
using QWLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class DailyPackageDetail : QWMonoBehaviour
{
    /// <summary>
    /// Receives the recharge id of the package currently shown when the player presses buy.
    /// </summary>
    public delegate void OnCallBuyDailyPackage(uint rechargeId);

    private QWThemeImage _imgTop;
    private QWText _txtDailyTimes;
    private QWText _txtBuyOver;
    private QWButton _btnBuy;
    private GameObject _goNoData;
    private GameObject _goData;
    private Transform _transformSkillTips;
    private Text _txtSkillTips;
    private VipRechargeItem _vipRechargeItem;
    /// <summary>
    /// Holds the three slots Package1 to Package3 built in onAwake; gift entries past the third are
    /// not shown.
    /// </summary>
    private List<PackageItem> _packageItemList = new List<PackageItem>();
    /// <summary>
    /// Assigned by the owner; while it is null, pressing buy shows a toast instead.
    /// </summary>
    public OnCallBuyDailyPackage CallBuyDailyPackage;

    private partial class PackageItem
    {
        public Transform transform;
        public Image icon;
        public QWText txtCount;
        /// <summary>
        /// Tooltip text sent on click; only SetIcon fills it, for type-5 entries, and it is never
        /// reset here.
        /// </summary>
        public string desc;

        /// <summary>
        /// If the slot has a QWButton, its click raises a tooltip event carrying the slot's "Pos"
        /// child as anchor and desc as text.
        /// </summary>
        public PackageItem(Transform transform)
        {
            this.transform = transform;
            QWButton btn = transform.GetComponent<QWButton>();
            if (btn != null)
            {
                btn.onClickFunc = OnClick;
            }
        }

        /// <summary>
        /// The event is broadcast; OnNotifySkillTipsClick of the owning panel positions and fills
        /// the shared tooltip.
        /// </summary>
        private void OnClick()
        {
            var data = new NotifySkillItemClickData
            {
                pos = transform.Find("Pos"),
                msg = desc
            };
            EventSystem.SendEvent(Event_UI.NotifySkillTipsClick, data);
        }
    }

    protected override void onAwake()
    {
        _imgTop = UITools.findChild<QWThemeImage>(_transform, "ContentBg/TopImage");
        _txtDailyTimes = UITools.findChild<QWText>(_transform, "DailyTimes/Count");
        _btnBuy = UITools.findChild<QWButton>(_transform, "BtnBuy");
        _txtBuyOver = UITools.findChild<QWText>(_transform, "BuyOver");
        _goNoData = _transform.FindChild("ContentList/NoData").gameObject;
        _transformSkillTips = _transform.FindChild("SkillTips");
        _goData = _transform.FindChild("ContentList/Viewport").gameObject;
        // The tooltip starts hidden and appears only after a slot click.
        _transformSkillTips.gameObject.SetActive(false);
        _txtSkillTips = Extension.FindChild<QWText>(_transform, "SkillTips/Text", false);
        // Template for slot paths, e.g. i = 0 gives "ContentList/Viewport/Content/Package1".
        string name = "ContentList/Viewport/Content/Package{0}";

        for (var i = 0; i < 3; i++)
        {
            string path = string.Format(name, i + 1);
            var item = new PackageItem(_transform.FindChild(path));
            item.txtCount = UITools.findChild<QWText>(_transform, path + "/Count");
            item.icon = UITools.findChild<Image>(_transform, path + "/Icon");
            _packageItemList.Add(item);
        }
        _btnBuy.onClickFunc = OnBtnBuyClick;
    }

    protected override void onStart()
    {
        Register(Event_UI.OnDailyPackageToggleChange, OnDailyPackageToggleChange);
        Register(Event_UI.NotifySkillTipsClick, OnNotifySkillTipsClick);
    }

    private void OnNotifySkillTipsClick(int id, object param)
    {
        // Hidden first, so missing data leaves it closed; otherwise it moves to the world position
        // of the slot's anchor and shows that slot's text.
        _transformSkillTips.gameObject.SetActive(false);
        var data = (NotifySkillItemClickData) param;
        if (Extension.IsNullOrDestroyed(data))
        {
            return;
        }
        Vector3 theVector3 = data.pos.position;
        _transformSkillTips.position = theVector3;
        _txtSkillTips.text = data.msg;
        _transformSkillTips.gameObject.SetActive(true);
    }

    /// <summary>
    /// With no data, or no recharge item for it, the no-data view is shown.
    /// </summary>
    private void OnDailyPackageToggleChange(int id, object param)
    {
        DailyPackageToggleItem data = (DailyPackageToggleItem) param;
        // The result is kept in _vipRechargeItem and later read by OnBtnBuyClick.
        _vipRechargeItem = data == null ? null : VipRechargeManager.Instance.getVipRechargeItem(data.rechargeId);
        // Switching packages closes any open tooltip.
        _transformSkillTips.gameObject.SetActive(false);

        if (data == null || _vipRechargeItem == null)
        {
            SetNoDataView();
            return;
        }

        SetData(data);
    }

    /// <summary>
    /// 显示 GiftExtra 礼包内容
    /// </summary>
    /// <param name="packageList">GiftExtra 列表</param>
    private void ShowGiftExtra(List<GiftExtraInfo> packageList)
    {
        // All slots are hidden first so that a shorter list leaves no stale slot, e.g. two entries
        // leave Package3 hidden.
        HidePackage();

        for (int i = 0; i < packageList.Count; i++)
        {
            if (i < _packageItemList.Count)
            {
                PackageItem packageItem = _packageItemList[i];
                packageItem.transform.gameObject.SetActive(true);
                // Count uses the short money format and is shown with an "x" prefix.
                string count = GlobalTool.formateMoney(packageList[i].num,
                    GlobalTool.FormateMoneyType.TypeChinessForShort);
                packageItem.txtCount.text = "x" + count;

                // Type 1 and 2 use fixed money and gold icons and turn off the slot button, so
                // they show no tooltip. Type 5 is an item filled in asynchronously, and turns the
                // button back on for its tooltip. Other types show only the count over the slot's
                // previous icon.
                if (packageList[i].type == 1)
                {
                    packageItem.transform.GetComponent<QWButton>().enabled = false;
                    packageItem.icon.setPic("Atlas/Shop/Shop", "money1");
                }
                else if (packageList[i].type == 2)
                {
                    packageItem.transform.GetComponent<QWButton>().enabled = false;
                    packageItem.icon.setPic("Atlas/Shop/Shop", "gold5");
                }
                else if (packageList[i].type == 5)
                {
                    packageItem.transform.GetComponent<QWButton>().enabled = true;
                    SetIcon(packageItem, (uint)packageList[i].itemTypeID, count);
                }
            }
        }
    }

    /// <summary>
    /// When the server item arrives, the callback sets its icon, replaces the count text with
    /// "name" + "x" + count, and stores the description for the slot's tooltip.
    /// </summary>
    private void SetIcon(PackageItem packageItem, uint itemTypeID, string count)
    {
        ItemsManager.Instance.GetBackpackItemFromServer(itemTypeID, (o =>
        {
            packageItem.icon.setPic("Atlas/Shop/Shop", o.pngUrl);
            packageItem.txtCount.text = string.Format("{0}x{1}", o.itemName,count);
            packageItem.desc = o.itemDesc;
        }
        ));
    }

    private void HidePackage()
    {
        for (int i = 0; i < _packageItemList.Count; i++)
        {
            _packageItemList[i].transform.gameObject.SetActive(false);
        }
    }

    //设置具体的礼包数据
    private void SetData(DailyPackageToggleItem data)
    {
        _goNoData.SetActive(false);
        _goData.SetActive(true);

        // The item's buyNum is inserted into a localized format string.
        _txtDailyTimes.text = string.Format(LanguageManager.getValueEx(10170001), _vipRechargeItem.buyNum);
        // The label shows for every tips type except SHOW_CONTENT and the buy button only for
        // SHOW_CONTENT, so exactly one of them is visible.
        _txtBuyOver.gameObject.SetActive(data.tipsType != TipsType.SHOW_CONTENT);

        if (data.tipsType == TipsType.SHOW_BTN)
        {
            _txtBuyOver.text = LanguageManager.getValueEx(10000104);
        }
        else if (data.tipsType == TipsType.SHOW_TIPS)
        {
            _txtBuyOver.text = LanguageManager.getValueEx(10170002);
        }

        // The top image theme is named after the recharge id, e.g. id 101 gives "101.png".
        _imgTop.SetThemeName(string.Format("{0}.png", data.rechargeId));
        _btnBuy.gameObject.SetActive(data.tipsType == TipsType.SHOW_CONTENT);
        // The item's giftExtra data is parsed into the entries laid out in the slots.
        List<GiftExtraInfo> packageList = GiftExtraInfo.AnalyticGiftExtraInfoList(_vipRechargeItem.giftExtra);
        ShowGiftExtra(packageList);
    }

    /// <summary>
    /// Clearing _vipRechargeItem here makes the buy button do nothing until another package is set.
    /// </summary>
    public void SetNoDataView()
    {
        _goData.SetActive(false);
        _goNoData.SetActive(true);
        _vipRechargeItem = null;
    }

    private void OnBtnBuyClick()
    {
        // No package is selected, so there is nothing to buy.
        if (_vipRechargeItem == null)
        {
            return;
        }

        if (CallBuyDailyPackage == null)
        {
            TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10000105));
            return;
        }

        CallBuyDailyPackage((uint)_vipRechargeItem.rechargeId);
    }
}
