/*
 * Shows the prize-pool war award window with two tabs, unclaimed awards and history, both listed
 * in one UITable. onStart asks the manager for the history data and shows a wait overlay, and the
 * RecvOpActiDoHistory reply then fills the unclaimed list. Toggling a tab raises RefreshAwardList
 * with that tab's RecordType, which clears the table and rebuilds it from DataPrizePoolWar. Either
 * list builder hides the wait overlay. The receive button requests the reward, and a RetryPrize
 * reply opens the reward sub-window.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class PrizePoolWarAwardWindow : WindowBase {
	private UITable _table;
	private PrizePoolWarAwardToggleCell _unreceiveToggle;
	private PrizePoolWarAwardToggleCell _historyToggle;
	private GameObject _noData;
	private QWButton _btnReceive;
	private GameObject _unReceive;
	private GameObject _tip;
	protected override void OnInitView ()
	{
		base.OnInitView ();
		_table = _window.FindChild<UITable> ("TableList/Viewport/Content");
		
		_unreceiveToggle = _window.FindChild<PrizePoolWarAwardToggleCell> ("ToggleGroup/ToggAward");
		_historyToggle = _window.FindChild<PrizePoolWarAwardToggleCell> ("ToggleGroup/ToggOld");
		_btnReceive = _window.FindChild<QWButton> ("btnReceive");
		_unReceive = _window.FindChildObj ("btnNoReceive");
		_tip = _window.FindChildObj ("Text");
		_noData = _window.FindChildObj ("NoData");
		// The tags must be set here because each toggle sends its tag with RefreshAwardList when
		// switched on.
		_unreceiveToggle.SetTag (RecordType.Unreceive);
		_historyToggle.SetTag (RecordType.History);
		_noData.SetActive (true);
		_unReceive.SetActive (false);
		_tip.SetActive (false);
		_table.SetItemPrefab ("UIItem/PrizePoolWarAwardItem","cell");
	}
	protected override void AddEventListeners ()
	{
		base.AddEventListeners ();
		_btnReceive.onClickFunc = OnBtnReceiveClick;
		Register (Event_PrizePoolWar.RecvOpActiDoHistory, RecvOpActiDoHistory);
		Register (Event_PrizePoolWar.RefreshAwardList, RefreshAwardList);
		Register (Event_PrizePoolWar.RecvOpActiReward, RecvOpActiReward);
	}

	void RecvOpActiReward(int nEvent, object param)
	{
		RewardType rewardType = (RewardType)param;
		if (rewardType == RewardType.RetryPrize) {
			WindowManager.AddSubWindow<PrizePoolWarRewardWindow> (true, true);
		}
	}

	void OnBtnReceiveClick()
	{
		MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.ReqOpActiReward (RewardType.GetRewardWar, string.Empty);
	}

	void RefreshAwardList(int nEvent, object param)
	{
		_table.Clear ();
		// The parameter is the RecordType sent by the toggle cell; any value other than Unreceive
		// shows the history list.
		if ((int)param == (int)RecordType.Unreceive) {
			InitUnreceiveList ();
		} else {
			InitHistoryList();
		}
	}

	void RecvOpActiDoHistory(int nEvent, object param)
	{
		// Whichever tab is selected, the reply to the startup request shows the unclaimed list.
		InitUnreceiveList ();
	}

	void InitUnreceiveList()
	{
		// An empty list hides the receive button and shows the no-data marker, leaving the tip in
		// its current state.
		if (DataModule<DataPrizePoolWar>.Instance.UnreceiveList.Count > 0) {
			_btnReceive.gameObject.SetActive(true);
			_tip.SetActive (false);
			_noData.SetActive (false);
			_table.ShowTable (DataModule<DataPrizePoolWar>.Instance.UnreceiveList.ToArray (), false);
		} else {
			_btnReceive.gameObject.SetActive(false);
			_noData.SetActive (true);
		}
		WaitWindow.Instance.hide ();
	}

	void InitHistoryList()
	{
		// History entries are not claimable here, so the receive button is hidden whatever the
		// list holds.
		_btnReceive.gameObject.SetActive(false);
		if (DataModule<DataPrizePoolWar>.Instance.HistoryList.Count > 0) {
			_tip.SetActive (true);
			_noData.SetActive (false);
			_table.ShowTable (DataModule<DataPrizePoolWar>.Instance.HistoryList.ToArray (), false);
		} else {
			_noData.SetActive (true);
		}
		WaitWindow.Instance.hide ();
	}

	protected override void onStart ()
	{
		base.onStart ();
		MonoManagerBase<PrizePoolWarManager, IPrizePoolWarManager>.Instance.ReqOpActiDoHistory ();
		WaitWindow.Instance.show (5f, false, null);
	}
}
