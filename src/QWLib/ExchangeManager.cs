/*
 * Sends two HTTP GET requests, one for the exchange list and one to exchange an item, and turns
 * each reply into a UI event. Both requests add the common parameters and use a 10f timeout. Each
 * callback sends its event on every path, including failures. The list callback sends a list that
 * may be empty, and the item callback sends a localized tip that starts from a default key.
 */
using LitJson;
using QWData;
using ValbeRo;

namespace QWLib
{
    public class ExchangeManager : MonoManagerBase<ExchangeManager, IExchangeManager>, IExchangeManager
    {
        public void ReqExchangeList()
        {
            var mode = new HttpGetMode(URLManager.Instance.GetLotteryListUrl(), string.Empty);
            mode.AddCommonParam();
            string url = mode.GetUrl(true);

            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, OnReqExchangeListCallback);
        }

        public void ReqExchangeItem(int exchangeId, uint quantity)
        {
            var mode = new HttpGetMode(URLManager.Instance.GetLotteryUrl(), string.Empty);
            mode.AddCommonParam();
            // The id and quantity are sent as decimal strings. For example, exchangeId 7 and
            // quantity 2 become "7" and "2".
            mode.AddParam("exchangeid", exchangeId.ToString(), true);
            mode.AddParam("quantity", quantity.ToString(), true);
            string url = mode.GetUrl(true);

            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, OnReqExchangeItemCallback);
        }

        private void OnReqExchangeListCallback(HttpResult ret, string result)
        {
            // Created before any check, so a failed or malformed reply still produces an empty
            // list for the event.
            System.Collections.Generic.List<MarketDiamondItemModel> itemList = new System.Collections.Generic.List<MarketDiamondItemModel>();
            // An empty body reaches the else branch even when ret is Succ. In that case the log
            // shows "Succ".
            if (ret == HttpResult.Succ && !Extension.IsNullOrEmpty(result))
            {
                JsonData root = result.ToJsonData();
                // If the body does not parse, nothing is logged and the list stays empty.
                if (root != null)
                {
                    JsonData exchangeList = JsonExtension.GetJsonData(root, "exchangeList");
                    if (exchangeList != null && exchangeList.IsArray)
                    {
                        for (int i = 0; i < exchangeList.Count; ++i)
                        {
                            MarketDiamondItemModel item = new MarketDiamondItemModel();
                            // Entries whose Init returns false are dropped. With five entries and
                            // one rejected, the event carries four items.
                            if (item.Init(exchangeList[i]))
                            {
                                itemList.Add(item);
                            }
                        }
                    }
                }
            }
            else
            {
                // When there is no body to log, the HttpResult name is logged instead.
                if (Extension.IsNullOrEmpty(result))
                {
                    result = ret.ToString();
                }
                QWDebug.Error("OnReqExchangeListCallback error:", result);
            }

            EventSystem.SendEvent(Event_UI.OnRecvExchangeList, itemList);
        }

        private void OnReqExchangeItemCallback(HttpResult ret, string result)
        {
            // This default is shown whenever the request fails, the body does not parse, or
            // errorCode falls outside 0–4.
            string tips = LanguageManager.getValueEx(10150014);
            if (ret == HttpResult.Succ && !Extension.IsNullOrEmpty(result))
            {
                JsonData root = result.ToJsonData();
                if (root != null)
                {
                    int error = JsonExtension.GetInt(root, "errorCode");

                    if (error == 0)
                    {
                        tips = LanguageManager.getValueEx(10150026);
                    }
                    else if (error == 1)
                    {
                        tips = LanguageManager.getValueEx(10150014);
                    }
                    else if (error == 2)
                    {
                        tips = LanguageManager.getValueEx(10150036);
                    }
                    else if (error == 3)
                    {
                        tips = LanguageManager.getValueEx(10150035);
                    }
                    else if (error == 4)
                    {
                        tips = LanguageManager.getValueEx(10150014);
                    }
                }
            }
            // 网络请求出错
            else
            {
                if (Extension.IsNullOrEmpty(result))
                {
                    result = ret.ToString();
                }
                QWDebug.Error("OnReqMysteryShopNoticeCallback error:", result);
            }

            // Sent on every path, so the UI always gets a tip, even on a network error.
            EventSystem.SendEvent(Event_UI.OnRecvExchangeItemResult, tips);
        }
    }
}
