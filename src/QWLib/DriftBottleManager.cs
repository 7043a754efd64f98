/*
 * Routes drift-bottle traffic between the game and the server. Each Req method takes a fresh
 * request object from ReqMsgBase.GetNewItem and sends it. Each Recv method is called by the
 * matching packet receiver and republishes the outcome as an Event_DriftBottle event. Condition
 * data is the only response kept in DataModule, and a failed open changes its error count there,
 * so screens can read current state without waiting for an event.
 */
using QWData;
using QWPacket;
using UnityEngine;

namespace QWLib
{
    public class DriftBottleManager : MonoManagerBase<DriftBottleManager, IDriftBottleManager>, IDriftBottleManager
    {
        public void ReqCondition()
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleCondition>().req();
        }

        /// <summary>
        /// Stores the data before raising the event, so listeners that read DataDriftBottle on
        /// CONDITION_RESPONSE see the new values.
        /// </summary>
        public void RecvCondition(DriftBottleConditionModel data)
        {
            DataModule<DataDriftBottle>.Instance.SetCondition(data);
            EventSystem.SendEvent(Event_DriftBottle.CONDITION_RESPONSE, null);
        }

        public void ReqMake(string num, string pwd)
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleMake>().req(num, pwd);
        }
        public void RecvMake(int result, string id)
        {
            EventSystem.SendEvent(Event_DriftBottle.MAKE_RESPONSE, result);
        }

        public void ReqOpen(string id, string pwd)
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleOpen>().req(id, pwd);
        }
        public void RecvOpen(DriftBottleOpenModel msg)
        {
            // Results 0, 7 and 8 pass through unchanged. Every other result counts as one more
            // failed attempt.
            if (msg.result == 0 || msg.result == 7 || msg.result == 8)
            {
                EventSystem.SendEvent(Event_DriftBottle.OPEN_RESPONSE, msg);
            }
            else 
            {
                // Incremented before the event, so a handler that reads curErrCount sees this
                // attempt already counted. For example, 2 becomes 3 before OPEN_RESPONSE fires.
                DataModule<DataDriftBottle>.Instance.ConditionData.curErrCount++;
                EventSystem.SendEvent(Event_DriftBottle.OPEN_RESPONSE, msg);
            }
        }

        public void ReqRecord(uint type)
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleRecord>().req(type);
        }
        public void RecvRecord(RecordDataModel recordData)
        {
            EventSystem.SendEvent(Event_DriftBottle.RECORD_RESPONSE, recordData);
        }

        public void ReqTakeBack(string id)
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleTakeback>().req(id);
        }
        public void RecvTakeBack(int result)
        {
            EventSystem.SendEvent(Event_DriftBottle.TAKEBACK_RESPONSE, result);
        }
        public void ReqChangePwd(string id, string pwd)
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleChangePwd>().req(id, pwd);
        }
        public void RecvChangePwd(int result)
        {
            EventSystem.SendEvent(Event_DriftBottle.CHANGE_PWD_RESPONSE, result);
        }

        public void ReqIDQuery(string id)
        {
            ReqMsgBase.GetNewItem<ReqDriftBottleIDQuery>().req(id);
        }
        public void RecvIDQuery(int result)
        {
            EventSystem.SendEvent(Event_DriftBottle.ID_QUERY, result);
        }
    }
}
