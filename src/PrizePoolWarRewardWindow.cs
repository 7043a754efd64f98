/*
 * Displays the prize pool war's other rewards in a pop-up. View setup finds the table and confirm
 * button and sets the cell prefab, the confirm button closes the window, and each show fills the
 * table from the shared prize pool war data.
 */
using DG.Tweening;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.EventSystems;


public class PrizePoolWarRewardWindow : WindowBase
{
	private UITable _table;
	
	private QWButton _confirmBtn;

	protected override void OnInitView()
	{
		base.OnInitView();
		_table = UITools.findChild<UITable>(_window, "TableList/Viewport/Content", false);
		_confirmBtn = _window.FindChild<QWButton>("btnConfirm", false);
		_table.SetItemPrefab("UIItem/PrizePoolWarRewardItem", "cell");
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		_confirmBtn.onClickFunc = onClose;
	}

	protected override void onShow()
	{
		base.onShow();
		var data = DataPrizePoolWar.Instance.PrizePoolWarReward.OtherRewardList;
		// A null list skips ShowTable, so the table is not refilled.
		if (data != null)
		{
			_table.ShowTable(data.ToArray(), false);
		}
	}
}
