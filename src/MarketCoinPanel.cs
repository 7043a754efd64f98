/*
 * Shows a table of recharge items, one MarketCoinItem cell each, fetched from the VIP recharge
 * manager when the panel starts and again whenever the refresh button is pressed. Both fetch
 * callbacks end in InitView. InitView hides the wait window and then either fills the table or, on
 * a null list, reveals the refresh area. The wait window is shown only when the manager reports no
 * server data yet for this recharge type.
 */
using UnityEngine;
using System.Collections.Generic;
using QWLib;
using QWData;

public class MarketCoinPanel : QWMonoBehaviour
{
    protected UITable _tableList;
	private GameObject _refresh;
	private QWButton _refreshBtn;
	private MarketWindow.ShopType _CurSelectedMarketType;
	public MarketWindow.ShopType CurSelectedMarketType
	{
		get {  return _CurSelectedMarketType; }
		set { _CurSelectedMarketType = value; }
	}
    protected override void OnInitView()
    {
		base.OnInitView ();
		// Rows are built under TableList/Viewport/Content from the prefab registered on the next
		// line.
		_tableList = this._transform.Find("TableList/Viewport/Content").GetComponent<UITable>();
		_tableList.SetItemPrefab ("UIItem/MarketCoinItem", "cell");
		_refresh = this._transform.FindChildObj ("Refresh");
		this._refreshBtn = this._transform.FindChild<QWButton> ("Refresh/BtnRefresh");
		// The refresh area stays hidden until a fetch hands InitView a null list.
		_refresh.SetActive (false);
    }

	protected override void AddEventListeners()
	{
		base.AddEventListeners ();
		_refreshBtn.onClickFunc = OnRefreshBtnClick;
	}

	private void OnRefreshBtnClick()
	{
		// Hidden before re-requesting, so it comes back only if this request also yields null.
		_refresh.SetActive(false);
		if (!ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.HasServerData(VipRechargeType.NewGoin))
		{
			WaitWindow.Instance.show();
		}
		ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.ReqVipRechargeItems(VipRechargeType.NewGoin, true, OnRefreshItemsGotten);
	}

    protected override void onStart()
    {
        base.onStart();
        if (!ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.HasServerData(VipRechargeType.NewGoin))
        {
            WaitWindow.Instance.show();
        }
		ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.ReqVipRechargeItems(VipRechargeType.NewGoin, true, OnStartItemsGotten);
    }

	/// <summary>
	/// A null list skips the table and shows the refresh area. Any non-null list, even an empty
	/// one, is handed to the table as an array. The wait window is hidden on both paths.
	/// </summary>
	protected virtual void InitView(List<VipRechargeItem> itemList)
	{
		if (itemList == null)
		{
			WaitWindow.Instance.hide();
			_refresh.SetActive(true);
			return;
		}
		_tableList.ShowTable(itemList.ToArray(), false);
		WaitWindow.Instance.hide ();
	}

    protected override void onDestroy()
    {
        base.onDestroy();
        // Empties the table's rows when the panel is destroyed.
        _tableList.Clear();
    }

	private void OnRefreshItemsGotten(List<VipRechargeItem> o)
	{
		InitView(o);
	}

	private void OnStartItemsGotten(List<VipRechargeItem> o)
	{
		InitView(o);
	}
}
