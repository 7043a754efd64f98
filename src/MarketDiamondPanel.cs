/*
 * Lists exchange items in a table of MarketDiamondItem cells. The exchange list is requested on
 * start and on refresh, with the wait window shown each time. The result comes back through the
 * OnRecvExchangeList UI event, not a callback, and an empty list reveals the refresh area. The
 * panel also listens for exchange results triggered by its rows and shows each one as a message.
 */
using System.Collections.Generic;
using QWLib;
using QWData;
using UnityEngine;

public class MarketDiamondPanel : QWMonoBehaviour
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
		_tableList = this._transform.Find("TableList/Viewport/Content").GetComponent<UITable>();
		_tableList.SetItemPrefab ("UIItem/MarketDiamondItem", "cell");
		_refresh = this._transform.FindChildObj ("Refresh");
		this._refreshBtn = this._transform.FindChild<QWButton> ("Refresh/BtnRefresh");
		_refresh.SetActive (false);
    }

	protected override void AddEventListeners()
	{
		base.AddEventListeners ();
		// Replies to ReqExchangeList, and to the rows' ReqExchangeItem, arrive only through these
		// registrations.
		Register(Event_UI.OnRecvExchangeList,OnRecvExchangeList);
		Register(Event_UI.OnRecvExchangeItemResult,OnRecvExchangeItemResult);
		_refreshBtn.onClickFunc = OnRefreshBtnClick;
	}

	private void OnRefreshBtnClick()
	{
		_refresh.SetActive (false);
		MonoManagerBase<ExchangeManager, IExchangeManager>.Instance.ReqExchangeList ();
		WaitWindow.Instance.show ();
	}

    protected override void onStart()
    {
        base.onStart();
		MonoManagerBase<ExchangeManager, IExchangeManager>.Instance.ReqExchangeList ();
        WaitWindow.Instance.show();
    }

	void OnRecvExchangeList(int nEvent, object param)
	{
		WaitWindow.Instance.hide ();
		// The cast assumes param is a List<MarketDiamondItemModel>. An empty list shows the
		// refresh area and leaves the table's current rows untouched.
		List<MarketDiamondItemModel> data = (List<MarketDiamondItemModel>)param;
		if (data.Count == 0)
		{
			_refresh.SetActive (true);
		}
		else
		{
			_tableList.ShowTable(data.ToArray(), false);
		}
	}

	void OnRecvExchangeItemResult(int nEvent, object param)
	{
		// Hides the wait window opened by a row's ConfirmBuyItem, then shows the result's string
		// form in a message.
		WaitWindow.Instance.hide ();
		string str = param.ToString ();
		MessageNotify.Instance.showMessageNotify (str, null);
	}

    protected override void onDestroy()
    {
        base.onDestroy();
        // Empties the table's rows on destroy.
        _tableList.Clear();
    }
}
