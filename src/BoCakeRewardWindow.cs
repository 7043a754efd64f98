/*
 * Window listing reward history rows built from the BoCakeRewardItem prefab. onStart requests the
 * history. The history reply and every reward-claim reply both redraw the table from
 * DataBoCake.BoCakeHistoryList, so a claim made from a row refreshes its counts and buttons.
 */
using System.Linq;
using QWLib;
using QWData;

public class BoCakeRewardWindow : WindowBase
{
    private UITable _table;

    public BoCakeRewardWindow() : base()
    {
    }

    protected override void OnInitView()
    {
        base.OnInitView();
        _table = _window.FindChild<UITable>("TableList/Viewport/Content");
        _table.SetItemPrefab("UIItem/BoCakeRewardItem", "cell");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_BoCake.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
        Register(Event_BoCake.RecvOpActiReward, OnRecvOpActiReward);
    }

    private void OnRecvOpActiReward(int nEvent, object param)
    {
        _table.ShowTable(DataModule<DataBoCake>.Instance.BoCakeHistoryList.ToArray(), false);
    }

    private void OnRecvOpActiDoHistory(int nEvent, object param)
    {
        _table.ShowTable(DataModule<DataBoCake>.Instance.BoCakeHistoryList.ToArray(), false);
    }

    protected override void onStart()
    {
        base.onStart();
        // The table stays empty until the RecvOpActiDoHistory handler runs.
        BoCakeManager.Instance.ReqOpActiDoHistory();
    }
}
