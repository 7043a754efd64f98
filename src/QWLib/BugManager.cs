/*
 * Talks to the suggestion service over HTTP GET for three operations: fetching the already and
 * total counts, submitting a new suggestion, and fetching the history. Each request builds its URL
 * with the common parameters and sends it with a ten-second timeout. Its callback parses the JSON
 * reply into the shared bug data and then raises a matching event for listening windows. A
 * callback returns without any event when the request does not succeed, the reply string is
 * rejected by the check, or the JSON does not parse.
 */
using System.Text;
using QWData;
using LitJson;
using ValbeRo;

namespace QWLib
{
    public class BugManager : MonoManagerBase<BugManager, IBugManager>, IBugManager
    {
        public void ReqSuggestNumber()
        {
            string url = GetReqSuggestNumberUrl();
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(
                url, 10f, (ret, returnMsg) => { OnReqSuggestNumberCallback(ret, returnMsg); });
        }

        private void OnReqSuggestNumberCallback(HttpResult ret, string returnMsg)
        {
            if (ret != HttpResult.Succ)
                return;

            if (returnMsg.IsNullOrDestroyed())
                return;

            JsonData jd = returnMsg.ToJsonData();
            if (jd != null)
            {
                // Both counts are overwritten only when the reply parses. The event below still
                // fires once a reply string has passed the checks.
                DataBug.Instance.Already = jd.GetUInt("already");
                DataBug.Instance.Total = jd.GetUInt("total");
            }

            EventSystem.SendEvent(Event_Bug.OnRecvSuggestNumber, null);
        }

        public void ReqSuggestSubmit(string text)
        {
            string url = GetReqSuggestSubmitUrl(text);
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(
                url, 10f, (ret, returnMsg) => { OnReqSuggestSubmitCallback(ret, returnMsg); });
        }

        private void OnReqSuggestSubmitCallback(HttpResult ret, string returnMsg)
        {
            if (ret != HttpResult.Succ)
                return;

            if (returnMsg.IsNullOrDestroyed())
                return;
            JsonData jd = returnMsg.ToJsonData();
            if (jd == null) return;
            uint code = jd.GetUInt("code");
            var raw = jd.GetString("msg");
            // A code of 0 counts as an accepted submission and raises the already count locally
            // without refetching, e.g. 3 becomes 4. The code is passed as the event parameter for
            // every parsed result.
            if (code == 0)
            {
                DataBug.Instance.Already = DataBug.Instance.Already + 1;
            }
            EventSystem.SendEvent(Event_Bug.OnRecvSuggestSubmit, code);
        }

        public void ReqSuggestHistory()
        {
            string url = GetReqSuggestHistoryUrl();
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(
                url, 10f, (ret, returnMsg) => { OnReqSuggestHistoryCallback(ret, returnMsg); });
        }

        private void OnReqSuggestHistoryCallback(HttpResult ret, string returnMsg)
        {
            if (ret != HttpResult.Succ)
                return;

            if (returnMsg.IsNullOrDestroyed())
                return;

            JsonData jd = returnMsg.ToJsonData();
            if (jd == null)
                return;
            JsonData history = jd.GetJsonData("history");
            if (history != null && history.IsArray)
            {
                // The list is cleared only when a history array is present. A reply without one
                // keeps the previous entries but still raises the event.
                DataBug.Instance.SuggestHistroyList.Clear();
                for (int i = 0;i < history.Count;i++ )
                {
                    JsonData item = history[i];
                    SuggestHistroyModel model = new SuggestHistroyModel();
                    model.Date = item.GetString("date");
                    model.Content = item.GetString("content");
                    // SuggestState.Unknow is passed as the fallback value for this enum
                    // conversion.
                    model.IsAccept = Utility.EnumTool.GetEnumValue<SuggestState>((int)item.GetInt("isaccept"), SuggestState.Unknow);
                    DataModule<DataBug>.Instance.SuggestHistroyList.Add(model);
                }
            }
           
            EventSystem.SendEvent(Event_Bug.OnRecvSuggestHistory, null);
        }


        #region URL
        private string GetReqSuggestNumberUrl()
        {
            HttpGetMode data = new HttpGetMode(URLManager.Instance.GetReqSuggestNumberUrl(), string.Empty);
            data.AddCommonParam();
            return data.GetUrl(true);
        }

        private string GetReqSuggestSubmitUrl(string text)
        {
            HttpGetMode data = new HttpGetMode(URLManager.Instance.GetReqSuggestSubmitUrl(), string.Empty);
            data.AddCommonParam();
            // The suggestion text is added as a query parameter, so it travels inside the URL of a
            // GET request.
            data.AddParam("content", text, true);
            return data.GetUrl(true);
        }

        private string GetReqSuggestHistoryUrl()
        {
            HttpGetMode data = new HttpGetMode(URLManager.Instance.GetReqSuggestHistoryUrl(), string.Empty);
            data.AddCommonParam();
            return data.GetUrl(true);
        }
        #endregion
    }
}
