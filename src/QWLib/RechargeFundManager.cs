/*
 * Loads the fund list and claims rebates over HTTP GET. Each request URL comes from the URL
 * manager plus common parameters. The list callback clears the shared DataRechargeFund module,
 * stores status, times and one RechargeFundModel per itemlist entry, and then raises
 * OnRecvRechargeFundList even when the request failed, so listeners may see an empty list. The
 * claim request adds recharge_id. Its callback shows a notice and hides the wait window on every
 * path, but raises OnRecvReceiveRechargeRund only when the server returns result 0.
 */
using LitJson;
using QWData;
using System.Runtime.CompilerServices;
using ValbeRo;

namespace QWLib
{
	/// <summary> 元宝基金 </summary>
    public class RechargeFundManager : MonoManagerBase<RechargeFundManager, IRechargeFundManager>, IRechargeFundManager
    {
		/// <summary> 构造函数 </summary>
        public RechargeFundManager()
        {
        }

        /// <summary> 请求元宝基金列表 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReqRechargeFundList()
        {
            string url = GetReqRechargeFundListUrl();
            int ret = SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, OnReqRechargeFundListCallback);
        }

        /// <summary> 请求元宝基金列表回调 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReqRechargeFundListCallback(HttpResult ret, string result)
        {
            // The do/while(false) block lets each failed check break out to the single SendEvent
            // below, so the window's wait indicator is hidden whatever the outcome.
            do
            {
                // Clearing first means a failed reply leaves an empty list rather than stale data,
                // and the window then shows its refresh prompt.
                DataModule<DataRechargeFund>.Instance.Clear();
                if (ret != HttpResult.Succ)
                {
                    break;
                }

                if (result.IsNullOrDestroyed())
                {
                    break;
                }

                JsonData jsonData = result.ToJsonData();
                if (jsonData == null)
                {
                    break;
                }

                // Status and times are stored before itemlist is checked, so they are kept even
                // when the list is missing or is not an array.
                DataModule<DataRechargeFund>.Instance.SetStatus(jsonData.GetInt("status"));
                DataModule<DataRechargeFund>.Instance.SetBeginTime(jsonData.GetString("begin_time"));
                DataModule<DataRechargeFund>.Instance.SetEndTime(jsonData.GetString("end_time"));

                JsonData arrList = jsonData.GetJsonData("itemlist");
                if (arrList == null)
                {
                    break;
                }

                if (!arrList.IsArray)
                {
                    break;
                }

                // Each array entry becomes one fund model in order; the window only ever displays
                // FundList[0].
                for (int i = 0; i < arrList.Count; i++)
                {
                    // 创建基金数据对象
                    RechargeFundModel model = new RechargeFundModel(arrList[i]);
                    DataModule<DataRechargeFund>.Instance.FundList.Add(model);
                }
            } while (false);

            EventSystem.SendEvent(Event_UI.OnRecvRechargeFundList);
        }

        /// <summary> 请求领取充值返利 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReqReceiveRechargeFund(uint rechargeId)
        {
            string url = GetReqReceiveRechargeRundUrl(rechargeId);
            int ret = SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, ReqReceiveRechargeRundCallback);
        }

        /// <summary> 领取元宝基金返利回调 </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReqReceiveRechargeRundCallback(HttpResult ret, object returnMsg)
        {
            // Text 2071 is the fallback notice for every failed check; the success text or the
            // server's msg replaces it.
            string msg = LanguageManager.getValueEx(2071);
            do
            {
                if (ret != HttpResult.Succ)
                {
                    break;
                }

                if (returnMsg.IsNullOrDestroyed())
                {
                    break;
                }

                JsonData jsonData = ((string)returnMsg).ToJsonData();
                if (jsonData == null)
                {
                    break;
                }

                // A result of 0 means success: text 2076 is formatted with the returned coin
                // count, and the window is told to reload the list.
                if (jsonData.GetInt("result") == 0)
                {
                    msg = string.Format(LanguageManager.getValueEx(2076), jsonData.GetInt("coin"));
                    EventSystem.SendEvent(Event_UI.OnRecvReceiveRechargeRund);
                    break;
                }

                // For a non-zero result, the server's msg is shown when present; otherwise the
                // fallback notice stays.
                string result = jsonData.GetString("msg");
                if (result.IsNullOrEmpty())
                {
                    break;
                }

                msg = result;
            } while (false);

            // These two calls run on every path and close the wait window that OnBtnReceiveClick
            // opened before the request.
            MessageNotify.Instance.showMessageNotify(msg);

            WaitWindow.Instance.hide();
        }


        /// <summary> 获取请求基金列表URL </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetReqRechargeFundListUrl()
        {
            HttpGetMode getMode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetReqRechargeFundListUrl());
            // Common parameters go in before the request-specific ones.
            getMode.AddCommonParam();
            return getMode.GetUrl();
        }

        /// <summary> 获取请求领取充值返利URL </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetReqReceiveRechargeRundUrl(uint rechargeId)
        {
            HttpGetMode getMode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetReqReceiveRechargeRundUrl());
            getMode.AddCommonParam();
            // The id is sent as decimal text, so 1005 becomes "1005".
            getMode.AddParam("recharge_id", rechargeId.ToString());
            return getMode.GetUrl();
        }
    }
}
