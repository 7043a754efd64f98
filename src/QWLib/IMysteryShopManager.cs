/*
 * Mystery shop contract. It covers goods lists and descriptions, exchange checks and purchases,
 * restock reminders, notices, the order list, order status changes, refunds and cancellation. It
 * also covers the address and purchase quotas. The request methods for goods and orders return
 * bool; the accelerate, address and quota calls return nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using QWData;

namespace QWLib
{
    public interface IMysteryShopManager
    {
        /// <summary>
        /// Returns the server time as a long.
        /// </summary>
        long GetNowServerTime();

        bool ReqGoodsList(GoodsStyle style);

        bool ReqGoodsDescription(string itemId);

        bool ExchangeCheck(string itemId, uint buyCount = 1);

        bool ExchangeGoods(ExchangeGoods order, GoodsModel goodsModel);

        bool ReqReplenishment(string itemId);

        bool ReqMysteryShopNotice();

        /// <summary>
        /// Order list requests take a uint index.
        /// </summary>
        bool ReqGoodsExchangeOrderList(uint index);

        bool ReqChangeOrderStatus(string orderId, int status);

        void SendAccelerateOrder();

        bool ReqRefundOrder(string orderId);

        bool ReqCancelAlnonix(string orderId);

        void ReqAddress();

        void ReqSaveAddress(List<string> info);

        void ReqUserQuota();

        void ReqQuotaList();
    }
}
