/*
 * Shows a service list and an opening-time text. OnInitView finds the controls and sets the row
 * prefab once, and every show reloads both from DataService so the window reflects current data.
 */
using UnityEngine;
using QWData;

public class ServiceWindow : WindowBase
{
    private UITable _table;
    private QWText _txtOpenTime;

    protected override void OnInitView()
    {
        base.OnInitView();
        _table = UITools.findChild<UITable>(_window, "Service/Viewport/Content");
        _txtOpenTime = UITools.findChild<QWText>(_window, "timeText");

        _table.SetItemPrefab("UIItem/ServiceItem", "ServiceItem");
    }

    protected override void onShow()
    {
        base.onShow();
        RefreshUI();
    }

    private void RefreshUI()
    {
        _txtOpenTime.text = DataModule<DataService>.Instance.openTime;
        _table.ShowTable(DataModule<DataService>.Instance.GetServiceInfoList());
    }
}
