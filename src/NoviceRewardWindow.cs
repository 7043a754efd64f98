/*
 * Window listing the claimed rewards. On show it expects its data to be a list of RewardItem and
 * passes the items to the table. The confirm button sends recvConfirmReward, then closes the
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using QWLib;
using QWData;

/// <summary>
/// 领取结果界面 
/// </summary>
public class NoviceRewardWindow : WindowBase
{
    private UITable _uiTableList;
    private QWButton _btnConfirm;

    protected override void OnInitView()
    {
        base.OnInitView();
        _uiTableList = UITools.findChild<UITable>(_window, "TableList/Viewport/Content");
        // The row prefab is set here, before onShow first fills the table.
        _uiTableList.SetItemPrefab("UIItem/NoviceRewardItem", "NoviceRewardItem");

        QWButton.initButton(_window, "btnConfirm", BtnReward);
    }

    /// <summary>
    /// 点击领取按钮, 关闭此界面并发送领取奖励请求
    /// </summary>
    private void BtnReward()
    {
        //领取奖励
        EventSystem.SendEvent(Event_UI.recvConfirmReward);
        //关闭领取奖励的窗口窗口
        Close();
    }

    protected override void onShow()
    {
        base.onShow();
        if (data != null)
        {
            // Data of any other type yields null, and the table is left unchanged.
            List<RewardData.RewardItem> rewardList = data as List<RewardData.RewardItem>;
            if (rewardList != null)
            {
                _uiTableList.ShowTable(rewardList.ToArray(), false);
            }
        }
    }
}
