/*
 * Shows the rank list window. Opening it sends a ReqRank request, and when the RecvRankDetial
 * event arrives, the handler hides the wait window and fills the table, the player's rank, the
 * refresh time and the activity score from DataRankV2.
 */
using System.Linq;
using QWData;
using QWLib;
using UnityEngine.UI;
using QWPacket;
using UnityEngine;

public class RankV2Window : WindowBase
{
    private UITable _table;
    private QWText _txtLiveness;
    private QWText _txtRank;
    private QWText _txtRefresh;

    protected override void OnInitView()
    {
        base.OnInitView();
        _table = _window.FindChild<UITable>("Rank/TableList/Viewport/Content");
        _table.SetItemPrefab("UIItem/Rankv2Item", "cell");
        _txtRank = _window.FindChild<QWText>("MyRank/RankTitle");
        _txtLiveness = _window.FindChild<QWText>("MyActive/ActiveTitle");
        _txtRefresh = _window.FindChild<QWText>("RefreshTip");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_RankV2.RecvRankDetial, OnRecvRankData);
    }

    protected override void onStart()
    {
        base.onStart();
        ReqRank req = new ReqRank();
        req.Request();
    }
    
    private void OnRecvRankData(int id, object param)
    {
        WaitWindow.Instance.hide();
        _table.ShowTable(DataRankV2.Instance.RankInfoList.ToArray());
        _txtRank.text = GetMyRank();
        _txtRefresh.text = string.Format(LanguageManager.getValueEx(10140009), DataRankV2.Instance.RefreshTime);
        _txtLiveness.text = DataRankV2.Instance.MyActiveValue + string.Empty;
    }

    private string GetMyRank()
    {
        // The text from language entry 10140001 stays when the player is not in the list, and the
        // loop does not stop at a match, so a later entry with the same uin wins.
        string result = LanguageManager.getValueEx(10140001);
        for (int i = 0; i < DataRankV2.Instance.RankInfoList.Count; i++)
        {
            if (DataUser.Instance.uin == DataRankV2.Instance.RankInfoList[i].uin)
            {
                result = DataRankV2.Instance.RankInfoList[i].rank + string.Empty;
            }
        }
        return result;
    }
}
