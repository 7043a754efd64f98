/*
 * Window that shows a help text and a table of quota rows drawn with MarketHelpItem. On start it
 * asks MysteryShopManager for the quota list and sets the help text. The table fills only when the
 * ShopQuotaList event arrives.
 */
using QWLib;
using QWData;
using UnityEngine;

public class MarketHelpWindow : WindowBase
{
    protected UITable	 _tableList;
    private QWText _txtHelpDetails;
    protected override void OnInitView()
    {
        base.OnInitView();
        _tableList = Extension.FindChild<UITable>(_window, "TableList/Viewport/Content");
        _tableList.SetItemPrefab("UIItem/MarketHelpItem","cell");
        _txtHelpDetails =
            Extension.FindChild<QWText>(_window, "TextView/Viewport/Content/QWText");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Market.ShopQuotaList, OnShopQuotaList);
    }

    private void OnShopQuotaList(int nEvent, object param)
    {
        // The event param is not used. Rows come from the data module's list as it stands when the
        // event fires.
        _tableList.ShowTable(DataModule<DataMysteryShop>.Instance.QuotoInfoList.ToArray());
    }

    protected override void onShow()
    {
        base.onShow();
    }

    protected override void onStart()
    {
        base.onStart();
        MysteryShopManager.Instance.ReqQuotaList();
        _txtHelpDetails.text = LanguageManager.getValueEx(200417003);
    }
}
