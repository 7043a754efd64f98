/*
 * Shows the market exchange orders one page at a time, using the page state held in DataMarket's
 * ExchangerOrderData. onStart asks MysteryShopManager for page 0. When the list-gotten event
 * fires, the window reads PageIndex, Totalpages and ExchangeOrderList from that shared data to
 * draw the table and the pager. The prev and next buttons change PageIndex in the shared data
 * first and then request that page. After a cancel result, a message is shown and the list reloads
 * from page 0.
 */
using QWLib;
using UnityEngine;
using QWData;
using UnityEngine.Assertions;
///<summary>
///     兑换订单界面，市场
///</summary>
public class MarketOrderWindow : WindowBase {
    protected UITable _tableList;
    private GameObject _goNoData;
    private QWButton _btnPrev;
    private QWButton _btnNext;
    private QWText _page;
    private GameObject _pagination;
    public MarketOrderWindow() {
    }
    protected override void OnInitView() {
        base.OnInitView();

        _tableList = _transform.FindChild<UITable>("window/TableList/Viewport/Content");
        _goNoData = _transform.FindChildObj("window/NoData");
        _btnPrev = _window.FindChild<QWButton>("Page/BtnPrev");
        _btnNext = _window.FindChild<QWButton>("Page/BtnNext");
        _page = _window.FindChild<QWText>("Page/TxtPage");
        _pagination = _window.FindChildObj("Page");

        // The buttons stay disabled and the pager stays hidden until the first list reply shows
        // how many pages there are.
        _btnPrev.SetEnable(false,true);
        _btnNext.SetEnable(false,true);
        _pagination.SetActive(false);

        _tableList.SetItemPrefab("UIItem/MarketOrderItem","cell");
    }

    protected override void AddEventListeners() {
        base.AddEventListeners();
        _btnNext.onClickFunc = OnBtnNextClick;
        this._btnPrev.onClickFunc = this.OnBtnPreClick;
        Register(Event_UI.recvReqExchangeOrderListGottenNotify,ReqExchangeOrderListGottenNotify);
        Register(Event_UI.recvReqCancelAlnonixNotify,ReqCancelAlnonixNotify);
    }

    private void OnBtnPreClick() {
        uint pageAngIndex = 0;
        // The guard keeps the unsigned page index from going below zero, so a click on the first
        // page does nothing.
        if (QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex > 0) {
            pageAngIndex = --QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex;
        } else {
            return;
        }
        MysteryShopManager.Instance.ReqGoodsExchangeOrderList(pageAngIndex);
    }
    private void OnBtnNextClick() {
        uint pageAngIndex = 0;
        // Stops on the last page. With Totalpages 3, index 1 moves to 2, and at index 2 the click
        // returns. The second check also stops when the index equals Totalpages.
        if (QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex != QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.Totalpages - 1
            && QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex != QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.Totalpages) {
            pageAngIndex = ++QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex;
        } else {
            return;
        }
        MysteryShopManager.Instance.ReqGoodsExchangeOrderList(pageAngIndex);
    }

    protected override void onShow() {
        base.onShow();
    }

    protected override void onStart() {
        base.onStart();
        MysteryShopManager.Instance.ReqGoodsExchangeOrderList(0);
    }

    private void ReqExchangeOrderListGottenNotify(int id,object param) {

        // With one page or none there is nothing to page through, so the whole pager is hidden.
        if (QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.Totalpages <= 1) {
            _pagination.SetActive(false);
        } else {
            _pagination.SetActive(true);
            _btnPrev.SetEnable(true,true);
            _btnNext.SetEnable(true,true);
            // The label counts from one, so index 0 of 3 pages reads "1/3".
            _page.text = (QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex + 1) + "/" + (QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.Totalpages);
        }

        // An empty list hides the table and shows the no-data placeholder.
        if (QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.ExchangeOrderList.Count > 0) {
            _goNoData.SetActive(false);
            _tableList.gameObject.SetActive(true);
            _tableList.ShowTable(QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.ExchangeOrderList.ToArray(),false);
        } else {
            _goNoData.SetActive(true);
            _tableList.gameObject.SetActive(false);
        }

    }

    private void ReqCancelAlnonixNotify(int id, object param) {
        // The cast below needs a MysteryShopResult, so a null payload is logged and ignored.
        if (param == null) {
            Debug.LogError("ReqCancelPayNotify param is null");
            return;
        }

        QWData.MysteryShopResult MysteryShopResult = (QWData.MysteryShopResult)param;
        string cancelOrder = LanguageManager.getValueEx(10150074);

        // Both branches reload the list through the message callback. Only the text differs: a
        // success shows the localized notice, and a failure shows the result's error message.
        if (MysteryShopResult.HttpResult == HttpResult.Succ) {
            MessageNotify.Instance.showMessageNotify(cancelOrder, RefreshList);
        } else {
            cancelOrder = MysteryShopResult.ErrorMsg;
            MessageNotify.Instance.showMessageNotify(cancelOrder, RefreshList);
        }

    }

    private void RefreshList() {
        MysteryShopManager.Instance.ReqGoodsExchangeOrderList(0);
    }
}
