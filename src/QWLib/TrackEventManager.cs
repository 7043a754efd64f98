/*
 * Sends analytics events as JSON POST bodies to a tracking URL fetched from URLManager in Init.
 * Every public method first builds a base object with CreateEventData, which holds event_type and
 * event_id as ints. It then adds a "data" object or string fields param1 to param3, serializes the
 * object and hands it to PostData. PostData rebuilds the query-string URL on every send and fires
 * the request through HttpClientManager. The response is only logged, and nothing is retried or
 * returned to the caller.
 */
using LitJson;
using QWData;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using static QWLib.Utility;
using ValbeRo;

namespace QWLib
{
    /// <summary>
    /// 事件埋点管理器
    /// </summary>
    public class TrackEventManager : ManagerBase<TrackEventManager, ITrackEventManager>, ITrackEventManager
    {
        #region 初始化
        private string _url;

        public override void Init()
        {
            base.Init();
            _url = ManagerBase<URLManager, IURLManager>.Instance.GetTrackEventUrl();
        }
        #endregion

        #region 事件逻辑
        public void TrackEventActivity()
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_0, TrackEventID.ID_9000000);

            //获取手机信息
            string deviceInfo = ClientInfo.Instance.deviceInfo;
            // The device info string is parsed into JSON, and the data field is set only when
            // parsing yields a non-null object; otherwise the event goes out with type and id
            // alone.
            JsonData jsonDev = LitJson.JsonExtension.ToJsonData(deviceInfo);
            if (!jsonDev.IsNullOrDestroyed())
            {
                jsonData["data"] = jsonDev;
            }

            PostData(jsonData.ToJson());
        }

        public void TrackEvent(TrackEventType eventType, TrackEventID eventId)
        {
            JsonData jsonData = CreateEventData(eventType, eventId);
            PostData(jsonData.ToJson());
        }

        public void TrackEventSimple(TrackEventID eventId)
        {
            // TrackEventSimple, TrackEventLogin and TrackEventLogout only fix the event type (and,
            // for logout, the id) before delegating to TrackEvent.
            TrackEvent(TrackEventType.Type_1, eventId);
        }

        public void TrackEventTorpedo(TrackEventID eventId)
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_2, eventId);

            JsonData param = new JsonData();
            // The recharge total is cast to long before it is stored in the JSON payload.
            param["total_recharge"] = (long)DataModule<DataUser>.Instance.totalRechge;
         
            int torpedoCount = 0;
            // Only the first torpedo entry's itemNum is reported, so an empty list yields
            // torpedo_num 0.
            if (DataModule<DataProps>.Instance.TorpedoList.Count > 0)
            {
                torpedoCount = (int)DataModule<DataProps>.Instance.TorpedoList[0].itemNum;
            }
            param["torpedo_num"] = torpedoCount;

            jsonData["data"] = param;
            PostData(jsonData.ToJson());
        }

        public void TrackEventLogin(TrackEventID eventId)
        {
            TrackEvent(TrackEventType.Type_3, eventId);
        }

        public void TrackEventRegister()
        {
            // Registration shares Type_3 with the login events and is told apart only by its event
            // id.
            JsonData jsonData = CreateEventData(TrackEventType.Type_3, TrackEventID.ID_9030002);
            jsonData["param1"] = ClientInfo.Instance.imei;
            jsonData["param2"] = ClientInfo.Instance.oaid;
            jsonData["param3"] = ClientInfo.Instance.idfa;
            PostData(jsonData.ToJson());
        }

        public void TrackEventLoginFailed(string errMsg)
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_3, TrackEventID.ID_9030003);
            jsonData["param1"] = errMsg;
            PostData(jsonData.ToJson());
        }

        public void TrackEventLogout()
        {
            TrackEvent(TrackEventType.Type_4, TrackEventID.ID_9040001);
        }

        public void TrackEventPayStart(TrackEventID eventID, int rechargeId, int price, string errMsg = "")
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_5, eventID);
            // Numbers are sent as strings in the param fields, for example rechargeId 12 becomes
            // "12".
            jsonData["param1"] = rechargeId.ToString();
            jsonData["param2"] = price.ToString();
            jsonData["param3"] = errMsg;
            PostData(jsonData.ToJson());
        }

        public void TrackEventPaySuccess(int rechargeId, int price)
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_6, TrackEventID.ID_9060001);
            jsonData["param1"] = rechargeId.ToString();
            jsonData["param2"] = price.ToString();
            PostData(jsonData.ToJson());
        }

        public void TrackEventPayFailed(int rechargeId, int price, string failedMsg)
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_7, TrackEventID.ID_9070001);
            jsonData["param1"] = rechargeId.ToString();
            jsonData["param2"] = price.ToString();
            jsonData["param3"] = failedMsg;
            PostData(jsonData.ToJson());
        }

        public void TrackEventPayCancel(int rechargeId, int price)
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_8, TrackEventID.ID_9080001);
            jsonData["param1"] = rechargeId.ToString();
            jsonData["param2"] = price.ToString();
            PostData(jsonData.ToJson());
        }

        public void TrackEventBindPhone(string phone)
        {
            JsonData jsonData = CreateEventData(TrackEventType.Type_9, TrackEventID.ID_9090001);
            jsonData["param1"] = phone;
            PostData(jsonData.ToJson());
        }
        #endregion

        #region 统一发送
        /// <summary>
        /// 通用事件数据
        /// </summary>
        private JsonData CreateEventData(TrackEventType eventType, TrackEventID eventId)
        {
            // Callers add their own keys on top of this object, so event_type and event_id appear
            // in every payload.
            JsonData data = new JsonData();

            data["event_type"] = (int)eventType;
            data["event_id"] = (int)eventId;

            return data;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        private void PostData(string json)
        {
            // The URL is built per send, so uin, timestamp and device fields reflect the values
            // current at that moment, not at Init.
            string url = GetUrl();
            // The JSON string is encoded as UTF-8 bytes for the body, and 10f is passed alongside
            // it; the callback only writes the HttpResult and response text to the log.
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpPost(url,
                10f, System.Text.Encoding.UTF8.GetBytes(json), null, (HttpResult ret, string result) =>
                {
                    Debug.Log("TrackEvent: \r\n" + ret + ":" + result);
                });
        }

        private string GetUrl()
        {
            HttpGetMode p = new HttpGetMode(_url, string.Empty);
            p.AddParam("uin", DataModule<DataUser>.Instance.uin.ToString());
            p.AddParam("source", ClientInfo.Instance.source.ToString());
            p.AddParam("channel", ClientInfo.Instance.channel);
            p.AddParam("version", ClientInfo.Instance.verCode.ToString());
            p.AddParam("deviceid", ClientInfo.Instance.deviceId);
            p.AddParam("timestamp", Utility.DateTimeTool.TimeSpan().ToString());
            // plat is "1" when GlobalTool.IsAndroid() is true and "2" on any other platform.
            p.AddParam("plat", GlobalTool.IsAndroid() ? "1" : "2");
            return p.GetUrl();
        }
        #endregion
    }
}
