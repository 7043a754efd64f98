/*
 * Acts as the client front end for a shop backend. Most public methods build a GET URL with
 * HttpGetMode, add the common parameters and their own fields, and pass it to HttpClientManager
 * together with a private callback. Methods that return bool report only whether reqHttpGet
 * accepted the request (a result of 0). The real outcome arrives later in the callback, which
 * parses the JSON reply, updates DataMysteryShop, DataMarket or the item manager, and raises an
 * EventSystem event for the UI. Goods lists are cached per GoodsStyle using the md5 the server
 * returns. A successful list reply also records the server clock for GetNowServerTime.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using QWData;
using LitJson;
using System.Runtime.CompilerServices;
using System.Text;
using ValbeRo;


namespace QWLib
{
    public class MysteryShopManager : MonoManagerBase<MysteryShopManager, IMysteryShopManager>,IMysteryShopManager
    {
        /// <summary>
        /// Maps (int)GoodsStyle to the md5 of the list last parsed for that style. An entry is
        /// written only after AnalyticGoodsModelList succeeds, so a style whose parse failed keeps
        /// its older md5 or has none.
        /// </summary>
        private Dictionary<int, string> _md5Dict = new Dictionary<int, string>();
        /// <summary>
        /// Server clock value from the last successful goods-list reply. It is paired with
        /// _startTime, and both are set in OnReqGoodsListCallback.
        /// </summary>
        private long _serverTime;

        /// <summary>
        /// Local time at which _serverTime was captured. GetNowServerTime measures elapsed seconds
        /// from here.
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// Guards against overlapping goods-list requests. It is shared by all styles, so a Hot
        /// request is refused while a Normal one is in flight.
        /// </summary>
        private bool isLoadingGoodsList = false;

        /// <summary>
        /// 获得指定商品类型的md5
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetMd5(GoodsStyle style)
        {
            // An absent style yields an empty string, which GetGoodsListUrlWithParam sends as the
            // md5 parameter.
            int index = (int)style;
            if (_md5Dict.ContainsKey(index))
                return _md5Dict[index];
            else
                return string.Empty;
        }

        /// <summary>
        /// 获得当前服务器时间
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetNowServerTime()
        {
            // Extrapolates the server clock by adding the whole seconds elapsed locally. Example:
            // _serverTime 1000 and 75.6 s since _startTime gives TotalSeconds 75.6, which the cast
            // truncates to 75, so the result is 1075. The value only reflects the server once a
            // goods-list reply has set both fields.
            long result = 0;
            TimeSpan ts = DateTime.Now - _startTime;
            long timeDiff = (long)ts.TotalSeconds;
            // If the local clock now reads earlier than _startTime, the difference is negative and
            // the method returns 0 instead of a time before the sample.
            if (timeDiff >= 0)
                result = _serverTime + timeDiff;

            return result;
        }

        #region 神秘商城频道通告

        /// <summary>
        /// 拉取商城频道公告
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReqMysteryShopNotice()
        {
            //构建url，发起http-get
            var mode = new HttpGetMode(
                    ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetMysteryShopNoticeURL(), string.Empty);

            mode.AddCommonParam();

            var url = mode.GetUrl();
            // reqHttpGet returns 0 when it accepts the request. Any other value means the callback
            // is not relied on, so the method reports false.
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqMysteryShopNoticeCallback);
            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqMysteryShopNoticeCallback(HttpResult ret, string result)
        {
            string tag = "OnReqMysteryShopNoticeCallback";
            // On a transport failure with an empty body, the HttpResult name is logged in place of
            // the body. No event is sent on any failure path here, so listeners hear only about
            // successful notices.
            if (ret != HttpResult.Succ || string.IsNullOrEmpty(result))
            {
                if (string.IsNullOrEmpty(result))
                {
                    result = ret.ToString();
                }

                QWDebug.Error(tag + " error:", result);
                return;
            }

            var _json = result.ToJsonData();
            if (_json == null)
                return;

            string code = _json.GetString("code");
            // Only a success code publishes the notice. Other codes are dropped without logging or
            // an event.
            if (ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
            {
                string Message = _json.GetString("notice");
               
                EventSystem.SendEvent(Event_UI.recvMysteryShopNoticeGottenNotify, Message);
            }
        }

        #endregion

        #region 获取商城物品列表

        /// <summary>
        /// 获取商城物品列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReqGoodsList(GoodsStyle style)
        {
            // Refusing here keeps one goods-list request outstanding. Callers get false and must
            // retry after recvGoodsListGottenNotify.
            if (isLoadingGoodsList)
            {
                return false;
            }

            // Set before the URL is built and the request sent, so a second call made meanwhile is
            // already blocked.
            isLoadingGoodsList = true;

            string url = GetGoodsListUrlWithParam(style);

           
            // The lambda captures style so the callback knows which list to fill. The shared
            // callback signature carries only the result and the body.
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, (ret, returnMsg) =>
            {
                OnReqGoodsListCallback(ret, returnMsg, style);

            });

            // When reqHttpGet rejects the request the callback is not relied on to clear the flag,
            // so it is cleared here. Otherwise later calls would be blocked for good.
            if (result != 0)
            {
                isLoadingGoodsList = false;
            }

            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqGoodsListCallback(HttpResult ret, string result, GoodsStyle style)
        {
            // The result starts from the transport status with the localized network message. It
            // is downgraded to Error on unparsable JSON or a non-success code, and ErrorMsg is
            // replaced only when the server supplies msg.
            var goodsListResult = new GoodsListResult();
            goodsListResult.HttpResult = ret;
            goodsListResult.CurGoodsStyle = style;
            goodsListResult.ErrorMsg = LanguageManager.getValueEx(2071); //"网络连接失败，请重试";

            if (ret == HttpResult.Succ && !result.IsNullOrEmpty())
            {
                var jsonData = result.ToJsonData();

                if (jsonData == null)
                {
                    goodsListResult.HttpResult = HttpResult.Error;
                }
                else
                {
                    string code = jsonData.GetString("code");

                    if (ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
                    {
                        goodsListResult.HttpResult = HttpResult.Succ;

                        // _startTime is reset on every successful reply, even if svrTime is
                        // missing. In that case GetNowServerTime counts from now on top of the
                        // older _serverTime.
                        _startTime = DateTime.Now;

                        var svrTime = jsonData.GetString("svrTime");
                        if (!svrTime.IsNullOrEmpty())
                        {
                            // On a parse failure TryParse writes 0 to _serverTime, so a malformed
                            // svrTime resets the stored server clock.
                            long.TryParse(svrTime, out _serverTime);
                        }

                        var md5 = jsonData.GetString("md5");
                        // An empty md5, or one equal to the cached value, means the list is
                        // unchanged. The DataMysteryShop list is left as it is and the event still
                        // reports success.
                        if (!md5.IsNullOrEmpty() && !md5.Equals(GetMd5(style)))
                        {
                            // The md5 is cached only after a successful parse. A failed parse
                            // keeps the old md5, so the next request asks for a full list again.
                            if (!AnalyticGoodsModelList(jsonData, style))
                                goodsListResult.HttpResult = HttpResult.Error;
                            else
                                _md5Dict[(int)style] = md5;
                        }
                    }
                    else
                    {
                        goodsListResult.HttpResult = HttpResult.Error;

                        var msg = jsonData.GetString("msg");
                        if (!msg.IsNullOrEmpty())
                        {
                            goodsListResult.ErrorMsg = msg;
                        }
                    }
                }
            }

            // The event is always sent, whatever the outcome. The flag is cleared only after it
            // goes out, so the flag still reads as loading while the event is being sent.
            EventSystem.SendEvent(Event_UI.recvGoodsListGottenNotify, goodsListResult);

            isLoadingGoodsList = false;
        }

        /// <summary>
        /// 拼接URL，获取商城商品列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetGoodsListUrlWithParam(GoodsStyle style)
        {
            var url = string.Empty;

            var mode = new HttpGetMode(
                    ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetGoodsListURL(), string.Empty);

            mode.AddCommonParam();

            //第一次拉列表时，md5为空
            mode.AddParam("md5", GetMd5(style));
            // The server receives the GoodsStyle as its integer value, e.g. "0" for the first enum
            // member.
            mode.AddParam("label", ((int)style).ToString());

            url = mode.GetUrl(true);
            return url;
        }

        /// <summary>
        /// 添加物品到全局物品信息管理器
        /// </summary>
        /// <param name="goodsModel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Add2ItemManager(GoodsModel goodsModel)
        {
            if (goodsModel == null)
                return;

            // Convert.ToUInt32 throws on text that is not a number in the uint range. Inside
            // AnalyticGoodsModelList that exception marks the whole list parse as failed.
            uint itemTypeId = Convert.ToUInt32(goodsModel.itemId);
            string itemName = goodsModel.itemName;

            var itemInfoModel = new ItemInfoModel();
            itemInfoModel.itemTypeId = itemTypeId;
            itemInfoModel.itemName = itemName;

            // Registers the shop item's id and name with the backpack item catalogue, so other
            // screens can resolve the id.
            ManagerBase<ItemsManager, IItemsManager>.Instance.AddBackpackItemInfo(itemInfoModel);
        }

        /// <summary>
        /// 添加物品到全局物品信息管理器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Add2ItemManager(GoodsDescriptionResult goodsDesc)
        {
            if (goodsDesc == null)
                return;

            var itemInfoModel = new ItemInfoModel();
            // Unlike the GoodsModel overload, the id is already a uint from GetUInt, so no
            // conversion can fail here.
            itemInfoModel.itemTypeId = goodsDesc.GoodsId;
            itemInfoModel.itemName = goodsDesc.GoodsName;

            ManagerBase<ItemsManager, IItemsManager>.Instance.AddBackpackItemInfo(itemInfoModel);
        }

        /// <summary>
        /// 解析服务器返回的商品列表
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AnalyticGoodsModelList(JsonData jsonData, GoodsStyle style)
        {
            bool result = false;

            try
            {
                JsonData shopList = null;
                List<GoodsModel> goodsModels;
                // Normal and Hot write straight into the lists held by DataMysteryShop. Any other
                // style fills a throwaway list, so only the item-manager sync has an effect for
                // it.
                if (style == GoodsStyle.Normal)
                {
                    //普通物品
                    goodsModels = DataModule<DataMysteryShop>.Instance.NormalGoodsList;
                }
                else if (style == GoodsStyle.Hot)
                {
                    //热销物品
                    goodsModels = DataModule<DataMysteryShop>.Instance.HotGoodsList;
                }
                else
                {
                    goodsModels = new List<GoodsModel>();
                }

                //清空
                goodsModels.Clear();

                // The target list was emptied just above, before the reply is read. A missing
                // shoplist, or an exception midway, leaves it empty or partly filled.
                shopList = jsonData.GetJsonData("shoplist");

                // A missing or non-array shoplist still counts as success, yielding an empty list.
                if (shopList != null && shopList.IsArray)
                {
                    for (int i = 0; i < shopList.Count; ++i)
                    {
                        // Each entry is built by GoodsModel's own JSON constructor. An exception
                        // it throws is caught below and fails the parse.
                        var goodsModel = new GoodsModel(shopList[i]);

                        //处理服务端下发数据出错的情况
                        if (goodsModel.goodsStyle != (int)style)
                        {
                            UnityEngine.Debug.LogWarning("下发商品类型不一致");
                            // Entries whose goodsStyle differs from the requested style are
                            // skipped. Example: requesting Hot with entries tagged Hot, Normal,
                            // Hot keeps two of them.
                            continue;
                        }

                        goodsModels.Add(goodsModel);

                        //同步到背包管理器
                        Add2ItemManager(goodsModel);
                    }
                }

                // Reached only when no exception occurred, including the case where every entry
                // was skipped.
                result = true;
            }
            catch (Exception e)
            {
                // The exception is logged and converted into false, which makes the callback
                // report HttpResult.Error.
                QWDebug.Error("AnalyticGoodsModelList error:" + e.Message, (UnityEngine.Object)null);
                result = false;
            }

            return result;
        }


        #endregion

        #region 获取商品描述

        /// <summary>
        /// 获取商品描述
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReqGoodsDescription(string itemId)
        {
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetGoodsDescURL(), string.Empty);

            mode.AddCommonParam();

            // The id is passed as given. The reply's itemid, not this argument, is what gets
            // stored.
            mode.AddParam("itemId", itemId);

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqGoodsDescriptionCallback);

            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqGoodsDescriptionCallback(HttpResult ret, string result)
        {
            // Same result pattern as the goods list: transport status plus the default message,
            // downgraded on bad JSON or a non-success code.
            var goodsDescResult = new GoodsDescriptionResult();
            goodsDescResult.HttpResult = ret;
            goodsDescResult.ErrorMsg = LanguageManager.getValueEx(2071); //"网络连接失败，请重试";

            if (ret == HttpResult.Succ && !string.IsNullOrEmpty(result))
            {
                var jsonData = result.ToJsonData();

                if (jsonData == null)
                {
                    goodsDescResult.HttpResult = HttpResult.Error;
                }
                else
                {
                    string code = jsonData.GetString("code");

                    if (ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
                    {
                        // On success the reply fields fill the result and are also pushed into the
                        // backpack item catalogue through the GoodsDescriptionResult overload.
                        goodsDescResult.GoodsId = jsonData.GetUInt("itemid");
                        goodsDescResult.GoodsName = jsonData.GetString("itemname");
                        goodsDescResult.GoodsDescription = jsonData.GetString("desc");
                        goodsDescResult.GoodsScore = jsonData.GetInt("point");


                        //同步到背包管理器
                        Add2ItemManager(goodsDescResult);
                    }
                    else
                    {
                        goodsDescResult.HttpResult = HttpResult.Error;

                        string msg = jsonData.GetString("msg");

                        if (!string.IsNullOrEmpty(msg))
                        {
                            goodsDescResult.ErrorMsg = msg;
                        }
                    }
                }
            }

            // Sent on every path, so the UI always hears back. It checks HttpResult before using
            // the goods fields.
            EventSystem.SendEvent(Event_UI.recvGoodsDescGottenNotify, goodsDescResult);
        }

        #endregion

        #region 物品兑换
        /// <summary>
        /// Asks the server whether buyCount of the item can be exchanged. Nothing is stored
        /// locally; only recvExchangeCheckNotify reports the answer.
        /// </summary>
        public bool ExchangeCheck(string itemId,uint buyCount=1)
        {
            //构建url，发起http-get
            var mode = new HttpGetMode(
                    ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetGoodsExchangeCheckURL(), string.Empty);

            mode.AddCommonParam();
            mode.AddParam("itemId", itemId);
            // buyCount defaults to 1 and is sent as its decimal text.
            mode.AddParam("num", buyCount.ToString());

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnExchangeCheckCallback);
            return result == 0;
        }


        private void OnExchangeCheckCallback(HttpResult ret, string result)
        {
            var exchangeResult = new MysteryShopResult();
            exchangeResult.HttpResult = ret;
            exchangeResult.ErrorMsg = LanguageManager.getValueEx(2071); //"网络连接失败，请重试";

            if (ret == HttpResult.Succ && !result.IsNullOrEmpty())
            {
                var jsonData = result.ToJsonData();
                if (jsonData == null)
                {
                    exchangeResult.HttpResult = HttpResult.Error;
                }
                else
                {
                    string code = jsonData.GetString("code");

                    // Only a non-success code changes the result. A success reply keeps
                    // HttpResult.Succ and the default ErrorMsg.
                    if (!ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
                    {
                        exchangeResult.HttpResult = HttpResult.Error;

                        string msg = jsonData.GetString("msg");

                        if (!msg.IsNullOrEmpty())
                        {
                            exchangeResult.ErrorMsg = msg;
                        }
                    }
                }
            }

            EventSystem.SendEvent(Event_UI.recvExchangeCheckNotify, exchangeResult);
        }

        #endregion

        #region 商品兑换

        /// <summary>
        /// 物品兑换
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ExchangeGoods(ExchangeGoods order, GoodsModel goodsModel)
        {
            //客户端->物品兑换
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetGoodsBuyURL(), string.Empty);
            mode.AddCommonParam();
            // Besides the common parameters, the order sends the device id, item, quantity, verify
            // code and the full shipping fields taken from order.
            mode.AddParam("deviceId", Singleton<ClientInfo>.Instance.deviceId);
            mode.AddParam("itemId", order.itemId);
            mode.AddParam("num", order.num.ToString());
            mode.AddParam("verifyCode", order.verifyCode);
            mode.AddParam("mobile", order.mobile);
            mode.AddParam("consignee", order.consignee);
            mode.AddParam("postalCode", order.postalCode);
            mode.AddParam("address", order.address);

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnExchangeGoodsCallback);
            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExchangeGoodsCallback(HttpResult ret, string result)
        {
            // The default message here comes from a different localized key than the network one
            // used by the other callbacks.
            var exchangeResult = new GoodExchangeResult();
            exchangeResult.HttpResult = ret;

            //010150014：请刷新提示信息兑换失败
            exchangeResult.ErrorMsg = LanguageManager.getValueEx(10150014);

            if (ret == HttpResult.Succ && !result.IsNullOrEmpty())
            {
                var jsonData = result.ToJsonData();
                if (jsonData == null)
                {
                    exchangeResult.HttpResult = HttpResult.Error;
                }
                else
                {
                    // GetString may leave code unset when the key is absent; the comparisons below
                    // rely on it holding text.
                    string code = jsonData.GetString("code");

                    //兔子不够
                    exchangeResult.NeedAlnonix = code.Equals("2");
                    // lottery, rmb, exchangeId and rechargeId are read whatever the code, so a
                    // failed reply can still carry values for the UI.
                    exchangeResult.lottery = jsonData.GetInt("lottery");
                    exchangeResult.rmb = jsonData.GetInt("rmb");

                    //获得兑换ID
                    exchangeResult.exchangeId = jsonData.GetInt("exchangeId");

                    //充值ID
                    exchangeResult.rechargeId = (uint)jsonData.GetInt("rechargeId");

                    //"兑换成功"
                    if (!ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code) && !code.Equals("2"))
                    {
                        // A code of "2" is treated like success here: HttpResult stays Succ and
                        // NeedAlnonix is true, so the UI tells the two apart through that flag.
                        exchangeResult.HttpResult = HttpResult.Error;

                        string msg = jsonData.GetString("msg");

                        if (!msg.IsNullOrEmpty())
                        {
                            exchangeResult.ErrorMsg = msg;
                        }
                    }
                }
            }

            // Always raised, including on transport failure, carrying the default exchange-failed
            // message.
            EventSystem.SendEvent(Event_UI.recvExchangeGoodsNotify, exchangeResult);
        }

        #endregion

        #region 兑换补给
        /// <summary>
        /// Requests resupply information for one item. The result reaches the UI only through
        /// recvReqReplenishmentNotify.
        /// </summary>
        public bool ReqReplenishment(string itemId)
        {

            var mode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetReplenishmentURL(), string.Empty);
            mode.AddCommonParam();
            mode.AddParam("itemId",itemId);
            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqReplenishmentCallback);

            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqReplenishmentCallback(HttpResult ret, string result)
        {
            var replenishmentResult = new ReplenishmentResult();
            replenishmentResult.HttpResult = ret;
            replenishmentResult.ErrorMsg = LanguageManager.getValueEx(2071); //"网络连接失败，请重试";

            if (ret == HttpResult.Succ && !result.IsNullOrEmpty())
            {
                var jsonData = result.ToJsonData();
                if (jsonData == null)
                {
                    replenishmentResult.HttpResult = HttpResult.Error;
                }
                else
                {
                    string code = jsonData.GetString("code");

                    if (ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
                    {
                        // When the server omits resupplyBoostCharge, the literal "6" is used in
                        // its place.
                        var tempContent = jsonData.GetString("resupplyBoostCharge");
                        if (tempContent.IsNullOrEmpty())
                        {
                            tempContent = "6";
                        }

                        // The value is inserted into the format placeholder of localized template
                        // 10150080. The template must contain a matching placeholder, or
                        // string.Format throws.
                        replenishmentResult.Description = string.Format(LanguageManager.getValueEx(10150080),tempContent);
                    }
                    else
                    {
                        // Error path: Description stays unset and ErrorMsg takes the server's msg
                        // when present.
                        replenishmentResult.HttpResult = HttpResult.Error;

                        string msg = jsonData.GetString("msg");

                        if (!msg.IsNullOrEmpty())
                        {
                            replenishmentResult.ErrorMsg = msg;
                        }
                    }
                }
            }

            EventSystem.SendEvent(Event_UI.recvReqReplenishmentNotify, replenishmentResult);
        }

        #endregion

        #region 拉取兑换订单列表

        /// <summary>
        /// 拉取兑换订单列表
        /// </summary>
        /// <param name="index">页码,默认从0开始,传0代表第一页</param>
        /// <returns></returns>
        public bool ReqGoodsExchangeOrderList(uint index = 0)
        {
            //构建url，发起http-get
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetGoodsExchangeOrderListURL(), string.Empty);

            //当前页码
            mode.AddParam("pageindex", index + string.Empty);

            //公共参数
            mode.AddCommonParam();

            var url = mode.GetUrl();
            // index + string.Empty sends the page number as decimal text, e.g. 0 becomes "0" for
            // the first page.
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqGoodsExchangeOrderListCallback);

            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqGoodsExchangeOrderListCallback(HttpResult ret, string result)
        {
            // The shared order list is cleared before the reply is checked, so after any failure
            // the list is empty rather than stale.
            DataModule<DataMarket>.Instance.ExchangerOrderData.ExchangeOrderList.Clear();

            var exchangeResult = new MysteryShopResult();
            exchangeResult.HttpResult = ret;
            exchangeResult.ErrorMsg = LanguageManager.getValueEx(2071); //"网络连接失败，请重试";

            if (ret == HttpResult.Succ && !result.IsNullOrEmpty())
            {
                var jsonData = result.ToJsonData();

                // The order list reply carries no code; an error reply carries a non-zero one.
                if (jsonData != null && (!jsonData.Contains("code") || ErrorCodeDefine.SUCCESS_CODE_STR.Equals(jsonData.GetString("code"))))
                {
                    // Order entries, total page count and current page index all come from the
                    // same reply.
                    JsonData orderUnit = jsonData.GetJsonData("order");
                    string totalpages = jsonData.GetString("totalpages");
                    string pageindex = jsonData.GetString("pageindex");

                    // uint.Parse needs both totalpages and pageindex to be present and numeric.
                    // The PageIndex stored here is what status-change and refund callbacks reload.
                    DataModule<DataMarket>.Instance.ExchangerOrderData.Totalpages = uint.Parse(totalpages);

                    DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex = uint.Parse(pageindex);

                    // A missing or non-array order field leaves the list empty while the reply
                    // still counts as success.
                    if (orderUnit != null && orderUnit.IsArray)
                    {
                        for (var i = 0; i < orderUnit.Count; i++)
                        {
                            JsonData jsonTemp = orderUnit[i];
                            var ExchangeOrderInfo = new ExchangeOrderInfo();

                            // Server keys are lower case (listid, itemname, begintime,
                            // rechargeid), and each entry is copied into ExchangeOrderInfo field
                            // by field.
                            ExchangeOrderInfo.orderId = (uint)jsonTemp.GetInt("listid");
                            ExchangeOrderInfo.orderName = jsonTemp.GetString("itemname");
                            ExchangeOrderInfo.orderStatus = jsonTemp.GetString("status");
                            ExchangeOrderInfo.orderTime = jsonTemp.GetString("begintime");
                            ExchangeOrderInfo.ticket = jsonTemp.GetInt("ticket");
                            ExchangeOrderInfo.rmb = jsonTemp.GetInt("rmb");
                            ExchangeOrderInfo.rechargeId = (uint)jsonTemp.GetInt("rechargeid");

                            DataModule<DataMarket>.Instance.ExchangerOrderData.ExchangeOrderList.Add(ExchangeOrderInfo);
                        }
                    }
                }
                else
                {
                    exchangeResult.HttpResult = HttpResult.Error;
                }
            }

            // The event carries only the status. Listeners read the orders and paging from
            // DataMarket.ExchangerOrderData.
            EventSystem.SendEvent(Event_UI.recvReqExchangeOrderListGottenNotify, exchangeResult);
        }
        #endregion

        #region 订单状态变更

        /// <summary>
        /// 订单状态变更
        /// </summary>
        /// <returns></returns>
        public bool ReqChangeOrderStatus(string orderId, int status)
        {
            //构建url，发起http-get
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetChangeOrerStatusUrl(), string.Empty);

            //公共参数
            mode.AddCommonParam();

            mode.AddParam("orderid", orderId);
            // Both values are sent as text. status is passed as given by the caller.
            mode.AddParam("status", status.ToString());

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqChangeOrderStatusCallback);

            return result == 0;
        }
        /// <summary>
        /// 发送当前的加速订单ID
        /// </summary>
        public void SendAccelerateOrder()
        {
            // Does nothing unless an accelerate order id is pending in DataMysteryShop.
            if(!String.IsNullOrEmpty( QWData.DataModule<DataMysteryShop>.Instance.AccelerateOrderId))
            {
                // Sends status 4 for the pending order.
                ReqChangeOrderStatus(DataModule<DataMysteryShop>.Instance.AccelerateOrderId, 4);

                // The id is cleared right after the request is issued, without waiting for its
                // reply, so each pending id is sent at most once.
                QWData.DataModule<DataMysteryShop>.Instance.AccelerateOrderId = "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqChangeOrderStatusCallback(HttpResult ret, string result)
        {
            var exchangeResult = new MysteryShopResult();
            exchangeResult.HttpResult = ret;
            exchangeResult.ErrorMsg = LanguageManager.getValueEx(2073); //"网络连接失败，请重新确认";

            // On success the current order page is reloaded. Its callback raises
            // recvReqExchangeOrderListGottenNotify, which is how the UI learns of the change. No
            // event is raised from this callback itself.
            if (ret == HttpResult.Succ)
            {
                // Uses the PageIndex stored by the last order-list reply, so the user stays on the
                // same page.
                ReqGoodsExchangeOrderList(QWData.DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex);
            }
        }
        #endregion

        #region

        /// <summary>
        /// Asks the server to refund one order. Its outcome is observed only through the order list
        /// reload in the callback.
        /// </summary>
        public bool ReqRefundOrder(string orderId)
        {
            //构建url，发起http-get
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetRefundUrl(), string.Empty);

            //公共参数
            mode.AddCommonParam();

            mode.AddParam("orderid", orderId);


            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqRefundOrderCallback);

            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqRefundOrderCallback(HttpResult ret, string result)
        {
            MysteryShopResult tempResult = new MysteryShopResult();
            tempResult.HttpResult = ret;
            tempResult.ErrorMsg = LanguageManager.getValueEx(2073); //"网络连接失败，请重新确认";

            // Same pattern as the status change: a successful transport reloads the stored order
            // page, and no event is raised from this callback.
            if (ret == HttpResult.Succ)
            {
                ReqGoodsExchangeOrderList(DataModule<DataMarket>.Instance.ExchangerOrderData.PageIndex);
            }

        }
        #endregion

        #region

        /// <summary>
        /// Sends the order id to the endpoint named by GetCancleAlnonixUrl. The reply is reported
        /// through recvReqCancelAlnonixNotify.
        /// </summary>
        public bool ReqCancelAlnonix(string orderId)
        {
            //构建url，发起http-get
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetCancleAlnonixUrl(), string.Empty);
           
            mode.AddCommonParam();

            mode.AddParam("orderid", orderId);

            var url = mode.GetUrl();

            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnCancelAlnonixCallback);

            return result == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCancelAlnonixCallback(HttpResult ret, string result)
        {
            var exchangeResult = new MysteryShopResult();
            exchangeResult.HttpResult = ret;
            exchangeResult.ErrorMsg = LanguageManager.getValueEx(2073);//"网络连接失败，请重新确认";

            if (ret == HttpResult.Succ && !string.IsNullOrEmpty(result))
            {
                var _json = result.ToJsonData();

                if (_json == null)
                {
                    exchangeResult.HttpResult = HttpResult.Error;
                }
                else
                {
                    string code = _json.GetString("code");
                    // Any code other than success marks the result as Error, using the server's
                    // msg when it is present.
                    if (!ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
                    {
                        exchangeResult.HttpResult = HttpResult.Error;

                        string msg = _json.GetString("msg");

                        if (!string.IsNullOrEmpty(msg))
                        {
                            exchangeResult.ErrorMsg = msg;
                        }
                    }
                }
            }

            // Always raised, including on transport failure, with the default reconfirm message.
            EventSystem.SendEvent(Event_UI.recvReqCancelAlnonixNotify, exchangeResult);
        }



        #endregion

        #region 收货地址
        /// <summary>
        /// 请求收货地址
        /// </summary>
        public void ReqAddress()
        {
            // Fire and forget: the accepted or rejected flag from reqHttpGet is not returned to
            // the caller.
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetReqAddressUrl(), string.Empty);
            mode.AddCommonParam();

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqAddressCallback);

        }

        /// <summary>
        /// 请求收货地址回调
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="returnMsg"></param>
        private void OnReqAddressCallback(HttpResult ret, string returnMsg)
        {
            // The stored address is overwritten only when the reply parses. Fields missing from
            // the JSON are set to whatever GetString returns for them.
            if (returnMsg.IsNullOrDestroyed() == false && ret == HttpResult.Succ)
            {
                JsonData json = returnMsg.ToJsonData();
                // ShippingAddress is modified in place, so holders of this object see the new
                // values.
                ShippingAddressInfo info = DataModule<DataMysteryShop>.Instance.ShippingAddress;

                if (json != null)
                {
                    info.Consignee = json.GetString("consignee");
                    info.Address = json.GetString("address");
                    info.ZipCode = json.GetString("postalCode");
                    info.Mobile = json.GetString("mobile");
                }
            }

            // Raised on every path with a null payload. Listeners read
            // DataMysteryShop.ShippingAddress to see what, if anything, changed.
            EventSystem.SendEvent(Event_UI.recvAddress, null);
        }

        /// <summary>
        /// 保存收货地址
        /// </summary>
        public void ReqSaveAddress(List<string> info)
        {
            // The list must hold exactly five entries in this order: consignee, mobile, postal
            // code, address, verify code. Any other count returns without sending.
            if (info.Count != 5)
            {
                return;
            }

            var tempInfo = info;
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetReqSaveAddressUrl(), string.Empty);
            mode.AddCommonParam();
            // The verify code is sent to the server but never stored locally.
            mode.AddParam("consignee", tempInfo[0]);
            mode.AddParam("mobile", tempInfo[1]);
            mode.AddParam("postalCode", tempInfo[2]);
            mode.AddParam("address", tempInfo[3]);
            mode.AddParam("verifyCode", tempInfo[4]);

            var url = mode.GetUrl();
            // The lambda captures the caller's list itself, not a copy. Changes the caller makes
            // before the reply arrives show up in what gets saved.
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, (ret, returnMsg) => OnReqSaveAddressCallback(ret, returnMsg, info));
        }

        /// <summary>
        /// 保存收货地址回调
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="returnMsg"></param>
        private void OnReqSaveAddressCallback(HttpResult ret, string returnMsg, List<string> info)
        {
            // -1 is reported when the transport fails or the body is missing. Otherwise the
            // server's code is forwarded to the UI.
            int CODE = -1;

            if (ret == HttpResult.Succ && returnMsg.IsNullOrDestroyed() == false)
            {
                JsonData json = returnMsg.ToJsonData();

                // GetInt is called on the parsed JSON without a null check, so the body has to be
                // valid JSON.
                CODE = json.GetInt("code");

                // Only code 0 copies the submitted values into the stored address, with postal
                // code going to ZipCode.
                if (CODE == 0)
                {
                    ShippingAddressInfo currentInfo = DataModule<DataMysteryShop>.Instance.ShippingAddress;

                    currentInfo.Consignee = info[0];
                    currentInfo.Mobile = info[1];
                    currentInfo.ZipCode = info[2];
                    currentInfo.Address = info[3];
                }
            }

            // Sent in every case with the code as payload, so the UI can tell a transport failure
            // (-1), success (0) and server rejections apart.
            EventSystem.SendEvent(Event_UI.recvSaveAddress, CODE);
        }
        #endregion

        #region 兑换额度
        /// <summary>
        /// Fire and forget: the result is delivered only through ShopUserQuota or a message
        /// notification.
        /// </summary>
        public void ReqUserQuota()
        {
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetShopUserQuotaURL(), string.Empty);
            mode.AddCommonParam();

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqUserQuotaCallback);

        }

        /// <summary>
        /// 请求兑换额度回调
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="result"></param>
        private void OnReqUserQuotaCallback(HttpResult ret, string result)
        {
            // A transport failure produces neither an event nor a message.
            if (ret == HttpResult.Succ && result.IsNullOrDestroyed() == false)
            {
                JsonData json = result.ToJsonData();
                int code = json.GetInt("code");

                // Only code 0 updates the shared ShopQuota object and raises ShopUserQuota. Other
                // codes show the server's msg to the user.
                if (code == 0)
                {
                    ShopQuotaInfo quota = DataModule<DataMysteryShop>.Instance.ShopQuota;
                    quota.OwnQuota = json.GetInt("ownquota");
                    quota.TotalQuota = json.GetInt("totalquota");
                    quota.RefreshTime = json.GetString("refreshtime");
                    quota.CountDown = json.GetUInt("refreshmillisecond");
                    // The same ShopQuota instance held by DataMysteryShop is sent, so listeners
                    // receive the live object.
                    EventSystem.SendEvent(Event_Market.ShopUserQuota,quota);
                    return;
                }
                else
                {
                    string msg = json.GetString("msg");
                    MessageNotify.Instance.showMessageNotify(msg);
                }
            }
        }

        /// <summary>
        /// 请求额度列表
        /// </summary>
        public void ReqQuotaList()
        {
            // Fire and forget, like ReqUserQuota. Results land in DataMysteryShop.QuotoInfoList.
            var mode = new HttpGetMode(ManagerBase<URLManager, QWLib.IURLManager>.Instance.GetShopQuotaListURL(), string.Empty);
            mode.AddCommonParam();

            var url = mode.GetUrl();
            var result = HttpClientManager.Instance.reqHttpGet(url, 10.0f, OnReqQuotaListCallback);
        }

        /// <summary>
        /// 请求额度列表回调
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="result"></param>
        private void OnReqQuotaListCallback(HttpResult ret, string result)
        {
            // Transport failures are ignored without an event, as in the user-quota callback.
            if (ret == HttpResult.Succ && result.IsNullOrDestroyed() == false)
            {
                JsonData json = result.ToJsonData();

                int code = json.GetInt("code");

                // A non-zero code only surfaces the server message. The existing quota list and
                // listeners are left untouched.
                if (code != 0)
                {
                    string msg = json.GetString("msg");
                    MessageNotify.Instance.showMessageNotify(msg);
                }
                else
                {
                    JsonData quotaList = json.GetJsonData("quota");

                    // The list is replaced only when the reply carries a quota array. Otherwise
                    // the previous entries survive, yet the event below still fires.
                    if (quotaList != null && quotaList.IsArray)
                    {
                        DataModule<DataMysteryShop>.Instance.QuotoInfoList.Clear();

                        for (int i = 0; i < quotaList.Count; ++i)
                        {
                            // Each entry is parsed by QuotaInfoModel's own JSON constructor.
                            QuotaInfoModel infoModel = new QuotaInfoModel(quotaList[i]);
                            DataModule<DataMysteryShop>.Instance.QuotoInfoList.Add(infoModel);
                        }
                    }

                    // Carries no payload. Listeners read QuotoInfoList from DataMysteryShop.
                    EventSystem.SendEvent(Event_Market.ShopQuotaList, null);
                }
            }
        }

        #endregion
        
        /// <summary>
        /// 覆盖登陆事件
        /// </summary>
        public override void OnLogin()
        {
            // The base login handling runs first, and the exchange quota dictionary request
            // follows.
            base.OnLogin();

            ReqDictQuotaInfo();
        }

        #region  额度相关兑换相关

        /// <summary>
        /// Unlike the HTTP requests in this class, this sends a QWPacket request and has no
        /// callback here.
        /// </summary>
        private void ReqDictQuotaInfo()
        {
            //兑换额度
            QWPacket.ReqDictQuotaInfo packet = new QWPacket.ReqDictQuotaInfo();
            // Asks only for the exchange type of quota dictionary information.
            packet.Request(QWData.DictQuotaInfoType.Type_Exchange);
        }

        #endregion
    }
}
