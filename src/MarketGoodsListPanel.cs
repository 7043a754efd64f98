/*
 * Shows one style of shop goods in a table and switches to a refresh view when the list request
 * cannot be sent or comes back failed. On start it requests the goods list for CurGoodsStyle and
 * polls the user quota every 60 seconds. Each quota reply restarts a one-second countdown that
 * requests the quota again when it reaches zero. Goods list replies are matched against
 * CurGoodsStyle, so panels for different styles can listen to the same event.
 */
using QWLib;
using QWData;
using UnityEngine;
        
public class MarketGoodsListPanel : QWMonoBehaviour
{
    private GameObject	 	_goTableList;
    protected UITable		_tableList;

    private GameObject	 	_goRefresh;
    private QWButton		_btnRefresh;
    /// <summary>
    /// Seconds left from the last quota reply, lowered by one on each CountDown tick.
    /// </summary>
    private uint 			_time;
	public GoodsStyle		CurGoodsStyle{get;set;}

    private QWData.GoodExchangeResult goodExchangeResult;

    protected override void OnInitView()
    {
        base.OnInitView();
        _goTableList = _transform.Find("TableList").gameObject;
        _tableList = (_transform.Find("TableList/Viewport/Content")).GetComponent<UITable>();
        _tableList.SetItemPrefab("UIItem/MarketLotteryItem","cell");
        _goRefresh = _transform.Find("Refresh").gameObject;
        _btnRefresh = UITools.findChild<QWButton>(_transform, "Refresh/BtnRefresh");

        _goRefresh.SetActive(false);
        _goTableList.SetActive(true);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Market.ShopUserQuota, OnShopUserQuota);
        _btnRefresh.onClickFunc = OnBtnRefreshClick;
        Register(Event_UI.recvExchangeGoodsNotify,ExchangeGoodsNotify);
        Register(Event_UI.recvGoodsListGottenNotify, GoodsListGottenNotify);
    }

    private void OnShopUserQuota(int nEvent, object param)
    {
        ShopQuotaInfo shopQuotaInfo = (ShopQuotaInfo)param;
        _time = shopQuotaInfo.CountDown;
        // Cancelling first keeps a single countdown running even when quota replies arrive back to
        // back.
        CancelInvoke("CountDown");
        InvokeRepeating("CountDown", 0, 1);
    }

    private void ExchangeGoodsNotify(int id, object param)
    {
        WaitWindow.Instance.hide();
        goodExchangeResult = (GoodExchangeResult)param;
        if (goodExchangeResult.HttpResult == HttpResult.Succ)
        {
            // Restarting with zero delay asks for the quota at once and starts a fresh 60-second
            // cycle from this exchange.
            CancelInvoke("ReqQuota");
            InvokeRepeating("ReqQuota", 0, 60);
        }
    }

    private void CountDown()
    {
        // _time is unsigned, so this is true only at zero. With a CountDown of 3, ticks at 0, 1
        // and 2 seconds take it to 0, and the tick at 3 seconds requests the quota and stops the
        // timer.
        if (_time <=0)
        {
            MysteryShopManager.Instance.ReqUserQuota();
            CancelInvoke("CountDown");
        }
        else
        {
            _time--;
        }
    }

    private void ReqQuota()
    {
        MysteryShopManager.Instance.ReqUserQuota();
    }

    private void GoodsListGottenNotify(int id, object param)
    {
        GoodsListResult r = (GoodsListResult)param;

        // Replies for another style are ignored entirely, including the wait window, which only
        // the matching panel hides.
        if (r != null && r.CurGoodsStyle == CurGoodsStyle)
        {
            WaitWindow.Instance.hide();
            if (r.HttpResult != HttpResult.Succ)
            {
                // A failed reply swaps the table for the refresh button so the user can retry.
                SetRefreshActive(true);
            }
            else
            {
                SetRefreshActive(false);
                GoodsStyle style = CurGoodsStyle;
                if (style == GoodsStyle.Normal)
                {
                    _tableList.ShowTable(DataModule<DataMysteryShop>.Instance.NormalGoodsList.ToArray());
                }
                else if(style == GoodsStyle.Hot)
                {
                    _tableList.ShowTable(DataModule<DataMysteryShop>.Instance.HotGoodsList.ToArray());
                }
            }
        }
    }

    private void OnBtnRefreshClick()
    {
        // A false return means no request went out, so there is no reply to wait for and the
        // refresh view is shown directly.
        if (!MysteryShopManager.Instance.ReqGoodsList(CurGoodsStyle)){
            SetRefreshActive(true);
        }else{
            WaitWindow.Instance.show();
        }
    }

    private void SetRefreshActive(bool isActive)
    {
        // The table and the refresh view are always toggled as a pair, so exactly one of them is
        // visible.
        _goTableList.SetActive(!isActive);
        _goRefresh.SetActive(isActive);
    }

    protected override void onStart()
    {
		base.onStart();
        if (!MysteryShopManager.Instance.ReqGoodsList(CurGoodsStyle))
        {
            SetRefreshActive(true);
        }
        // Zero delay sends the first quota request at once, then every 60 seconds.
        InvokeRepeating("ReqQuota", 0, 60);
    }
}
