/*
 * Window that lists rewards in a table of RewardItem rows; confirming sends recvConfirmReward and
 * then closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using QWLib;

public class RewardWindow : WindowBase
{
    private UITable _uiTableList;
    private QWButton _btnConfirm;

    protected override void OnInitView()
    {
        base.OnInitView();
        _uiTableList = UITools.findChild<UITable>(_window, "TableList/Viewport/Content");
        _uiTableList.SetItemPrefab("UIItem/RewardItem", "RewardItem");
        QWButton.initButton(_window, "btnConfirm", BtnReward, true);
    }

    private void BtnReward()
    {
        EventSystem.SendEvent(Event_UI.recvConfirmReward);
        Close();
    }

    protected override void onShow()
    {
        base.onShow();

        if (data == null)
        {
            return;
        }

        // Data of any other type leaves the table unchanged.
        List<RewardData.RewardItem> datas = data as List<RewardData.RewardItem>;
        if (datas != null)
        {
            _uiTableList.ShowTable(datas.ToArray());
        }
    }

}
