/*
 * Displays the prize pool war battle chests held in DataPrizePoolWar and lets the player claim
 * them. InitTable rebuilds the table on start and whenever a detail event arrives. Clicking
 * receive sends a GetRewardBox reward request. When the reward reply for that type comes back, the
 * window asks for fresh detail, which refreshes the table through the detail event, and opens
 * PrizePoolWarRewardWindow.
 */
using QWLib;
using UnityEngine;
using QWData;

public class PrizePoolWarBoxWindow : WindowBase
{
	private UITable _table;
	private GameObject _noData;
	private QWButton _btnReceive;
	private GameObject _btnUnReceive;

	protected override void OnInitView()
	{
		base.OnInitView();
		_table = _window.FindChild<UITable>("TableList/Viewport/Content");
		_noData = _window.FindChildObj("NoData");
		_btnReceive = _window.FindChild<QWButton>("btnReceive");
		_btnUnReceive = _window.FindChildObj("btnNoReceive");
		_table.SetItemPrefab("UIItem/PrizePoolWarAwardBoxItem", "cell");
		_noData.SetActive(true);
		_btnUnReceive.SetActive(true);
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		_btnReceive.onClickFunc = OnBtnReceiveClick;
		Register(Event_PrizePoolWar.RecvOpActiReward, RecvOpActiReward);
		Register(Event_PrizePoolWar.RecvOpActiDetial, OnRecvOpActiDetial);
	}

	private void OnRecvOpActiDetial(int nEvent, object param)
	{
		InitTable();
	}

	private void RecvOpActiReward(int nEvent, object param)
	{
		// The unboxing cast throws if param is anything other than a boxed RewardType, so every
		// sender of RecvOpActiReward must pass one.
		var type = (RewardType) param;
		if (type == RewardType.GetRewardBox)
		{
			QWLib.PrizePoolWarManager.Instance.ReqOpActiDetial();
			WindowManager.AddSubWindow<PrizePoolWarRewardWindow>();
		}
	}

	private void OnBtnReceiveClick()
	{
		PrizePoolWarManager.Instance.ReqOpActiReward(RewardType.GetRewardBox);
	}

	protected override void onStart()
	{
		base.onStart();
		InitTable();
	}

	private void InitTable()
	{
		// canRecv becomes true as soon as one chest is Available. For chests [false, true] the
		// loop stops at index 1, so _btnUnReceive is hidden. An empty list forces canRecv to
		// false. The no-data placeholder is only ever hidden here; it starts shown from
		// OnInitView.
		var canRecv = false;
		for (int i = 0; i < DataModule<DataPrizePoolWar>.Instance.BattleChests.Count; i++)
		{
			if (DataModule<DataPrizePoolWar>.Instance.BattleChests[i].Available)
			{
				canRecv = true;
				break;
			}
		}

		if (DataModule<DataPrizePoolWar>.Instance.BattleChests.Count > 0)
		{
			_table.ShowTable(DataModule<DataPrizePoolWar>.Instance.BattleChests.ToArray());
			_noData.SetActive(false);
		}
		else
		{
			canRecv = false;
		}

		_btnUnReceive.SetActive(!canRecv);
	}
}
