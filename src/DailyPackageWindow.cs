/*
 * Runs a window that lists daily packages and lets the player buy one. Each time the window is
 * shown, ReqData puts up the wait window and asks VipRechargeManager for daily-package items.
 * OnReqDataFinish then builds one toggle per item, or shows the no-data view when nothing comes
 * back. Buying starts in the detail panel and runs through BuyDailyPackage, which records the
 * recharge id, and ConfirmBuyItem, which starts the purchase. When the purchase succeeds, the data
 * is requested again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class DailyPackageWindow : WindowBase
{
    private GameObject _goNoDataTips;
    private ToggleGroup _toggleGroup;
    private UITable _tableToggle;
    private DailyPackageDetail _dailyPackageDetail;

    private List<DailyPackageToggleItem> _listToggleItem;

    /// <summary>
    /// Written by BuyDailyPackage just before ConfirmBuyItem reads it, so it always holds the
    /// package that was last requested for purchase.
    /// </summary>
    private uint _rechargeId;
    
    protected override void OnInitView()
    {
         base.OnInitView();
         _toggleGroup = _window.findChild<ToggleGroup>("ToggleList/Viewport/Content");
         _dailyPackageDetail = _window.findChild<DailyPackageDetail>("DailyPackageDetail");
         _tableToggle = _window.findChild<UITable>("ToggleList/Viewport/Content");
         _tableToggle.SetItemPrefab("UIItem/DailyPackageToggleCell", "DailyPackageToggleCell");
         _goNoDataTips = _window.FindChild("NoDataLabel").gameObject;
         // Wiring the callback here sends purchases started in the detail panel through this
         // window's BuyDailyPackage.
         _dailyPackageDetail.CallBuyDailyPackage = BuyDailyPackage;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_UI.OnDailyPackageToggleChange, OnDailyPackageToggleChange);
    }

    private void OnDailyPackageToggleChange(int id, object param)
    {
        // The list stays null until SetData first runs, so a toggle event that arrives before any
        // data is ignored.
        if(!_listToggleItem.IsNullOrDestroyed())
        {
            for (int i = 0; i < _listToggleItem.Count; i++)
            {
                _listToggleItem[i].isSelected = false;
            }
        }
    }

    protected override void onShow()
    {
        base.onShow();
        ReqData();
    }

    private void SetData(List<VipRechargeItem> items)
    {
        _goNoDataTips.SetActive(false);
        _tableToggle.gameObject.SetActive(true);
        // Reusing and clearing the list keeps the same instance that OnDailyPackageToggleChange
        // walks through.
        if(_listToggleItem.IsNullOrDestroyed())
        {
           _listToggleItem = new List<DailyPackageToggleItem>();   
        }
        else
        {
            _listToggleItem.Clear();
        }

        for(int i = 0; i < items.Count; i++)
        {
            DailyPackageToggleItem item = new DailyPackageToggleItem();
            item.rechargeId = items[i].rechargeId;
            item.toggleGroup = _toggleGroup;
            item.toggleName = items[i].name;
            // Only the first package starts selected.
            if(i == 0)
            {
                item.isSelected = true;
            }

            // buyNum 1 with boughtNum 1 gives 1, buyNum 3 with boughtNum 3 gives 2, and buyNum 3
            // with boughtNum 2 gives 0.
            if(items[i].buyNum == 1 && items[i].buyNum <= items[i].boughtNum)
            {
                item.tipsType = 1;
            }
            else if(items[i].buyNum > 1 && items[i].buyNum <= items[i].boughtNum)
            {
                item.tipsType = 2;
            }
            else
            {
                item.tipsType = 0;
            }

            _listToggleItem.Add(item);
        }
        _tableToggle.ShowTable(_listToggleItem.ToArray());
    }

    private void SetNoDataView()
    {
        _tableToggle.gameObject.SetActive(false);
        _goNoDataTips.SetActive(true);
        _dailyPackageDetail.SetNoDataView();
    }

    void ConfirmBuyItem()
    {
        IClientInfo client = MonoManagerBase<ClientManager, IClientManager>.Instance.client;
        int buytype = client.firstSdkAlnonixFrom;
        // On iOS, the switch flag chooses between the second and the first sdk value. On other
        // platforms the first value is kept.
        if (GlobalTool.IsiOS())
        {
            bool isShenheAppStoreNativePay = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH);
            if (isShenheAppStoreNativePay)
            {
                buytype = client.secondSdkAlnonixFrom;
            }
            else
            {
                buytype = client.firstSdkAlnonixFrom;
            }
        }
        MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.alnonix(new RechargeItem(_rechargeId, RechargeType.Nomarl, buytype), onAlnonixSuccess);
    }

    //内购请求完成
    void onAlnonixSuccess(RechargeItem o)
    {
        // Requesting again refreshes boughtNum, so the tips for a package that is now bought out
        // get updated.
        ReqData();
    }

    private void BuyDailyPackage(uint rechargeId)
    {
        _rechargeId = rechargeId;
        ConfirmBuyItem();
    }

    private void ReqData()
    {
        // OnReqDataFinish hides the wait window on both of its branches.
        WaitWindow.Instance.show();
        ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.ReqVipRechargeItems(VipRechargeType.DailyPackage, false, OnReqDataFinish);
    }

    private void OnReqDataFinish(List<VipRechargeItem> items)
    {
        // A null list and an empty list both lead to the no-data view.
        if(!items.IsNullOrDestroyed() && items.Count > 0)
        {
            SetData(items);
        }
        else
        {
            SetNoDataView();
        }
        WaitWindow.Instance.hide();
    }
}
