/*
 * Shows the check-in history for the current check-in activity. On init it binds the table, the
 * three total texts and the two icons, and picks the currency icons from DataCheckInGame's
 * opActivityType: gold, diamond, or lottery for any other type. onStart asks CheckInGameManager
 * for the history. The reply arrives through the RecvOpActiDoHistory event, registered in
 * AddEventListeners, and its handler fills the totals and the table from
 * DataCheckInGame.CheckInHistoryList. The no-record note starts visible and is hidden only once a
 * reply holds at least one item.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using QWData;

public class CheckInRecordWindow : WindowBase
{
    private UITable _table;
    private QWText _totalInput;
    private QWText _totalGain;
    private QWText _successTimes;
    private GameObject _note;
    private Image _icon1;
    private Image _icon2;
    public CheckInRecordWindow()
    {
    }

    protected override void OnInitView()
    {
        base.OnInitView();

        _table = _window.FindChild<UITable>("ListPanel/Viewport/Content");
        _totalInput = _window.FindChild<QWText>("Bottom/TotalInput/Text");
        _totalGain = _window.FindChild<QWText>("Bottom/TotalGain/Text");
        _successTimes = _window.FindChild<QWText>("Bottom/SuccessTimes/Text");
        _icon1 = _window.FindChild<Image>("Bottom/TotalInput/Icon");
        _icon2 = _window.FindChild<Image>("Bottom/TotalGain/Icon");
        _note = _window.FindChildObj("NoNote");
        // The note stays shown until a reply proves there are records, so an empty reply leaves it
        // visible.
        _note.SetActive(true);

        _table.SetItemPrefab("UIItem/CheckInRecordItem", "cell");
        
        if (QWData.DataModule<DataCheckInGame>.Instance.opActivityType == OpActivityType.CheckInGameGold)
        {
            ImageEx.setPic(_icon1, "Atlas/Common/Common2", "Icon_Gold");
            ImageEx.setPic(_icon2, "Atlas/Common/Common2", "Icon_Gold");
        }
        else if (QWData.DataModule<DataCheckInGame>.Instance.opActivityType == OpActivityType.CheckInGameDiamond)
        {
            ImageEx.setPic(_icon1, "Atlas/Common/Common2", "Icon_Diamonds");
            ImageEx.setPic(_icon2, "Atlas/Common/Common2", "Icon_Diamonds");
        }
        else
        {
            ImageEx.setPic(_icon1, "Atlas/Common/Common2", "Icon_Lottery");
            ImageEx.setPic(_icon2, "Atlas/Common/Common2", "Icon_Lottery");
        }
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_CheckInGame.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
    }

    private void OnRecvOpActiDoHistory(int nEvent, object param)
    {
        _totalInput.text = QWData.DataModule<DataCheckInGame>.Instance.CheckInHistoryList.TotalInput;
        _totalGain.text = QWData.DataModule<DataCheckInGame>.Instance.CheckInHistoryList.TotalGain;
        _successTimes.text = QWData.DataModule<DataCheckInGame>.Instance.CheckInHistoryList.SuccessTimes;
        _table.ShowTable(QWData.DataModule<DataCheckInGame>.Instance.CheckInHistoryList.CheckInHistoryItemList.ToArray(), false);

        // Nothing here turns the note back on, so it stays hidden once any reply has had items.
        if (QWData.DataModule<DataCheckInGame>.Instance.CheckInHistoryList.CheckInHistoryItemList.Count > 0)
        {
            _note.SetActive(false);
        }
    }

    protected override void onStart()
    {
        base.onStart();
        // The request goes out at start, and the view changes only when the reply event fires.
        CheckInGameManager.Instance.ReqOpActiDoHistory();
    }
}
