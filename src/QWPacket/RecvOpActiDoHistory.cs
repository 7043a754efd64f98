/*
 * Converts a history response into an OpActivityDoHistoryModel, copying each record into the
 * model's own OperateActivityResult type. It then raises RecvOpActiDoHistory with the model as the
 * argument. Nothing is cached, so the history reaches only that event's handlers.
 */
using QWLib;
using FishStructs;
using static QWLib.Utility;
using QWData;

namespace QWPacket
{
    public class RecvOpActiDoHistory : RecvMsgBase
    {
        public RecvOpActiDoHistory()
        { }

        protected override bool OnRecv()
        {
            // The response is FishStructs', so its item type is
            // FishStructs.OperateActivityResult.
            FishStructs.protoOpActiDoHistoryResponse protos = new FishStructs.protoOpActiDoHistoryResponse(msgdata);
            OpActivityDoHistoryModel data = new OpActivityDoHistoryModel();
            data.acti_id = protos.acti_id;
            data.history_result = protos.history_result;
            // An empty response list yields an empty do_result, not null, because the model
            // creates that list itself.
            for (int i = 0; i < protos.do_result.Count; i++)
            {
                OperateActivityResult resultTemp = new OperateActivityResult();
                FishStructs.OperateActivityResult resultExTemp = protos.do_result[i];
                resultTemp.do_id = resultExTemp.do_id;
                resultTemp.do_time = resultExTemp.do_time;
                resultTemp.status = resultExTemp.status;
                resultTemp.note = resultExTemp.note;
                resultTemp.rewardid = resultExTemp.rewardid;
                data.do_result.Add(resultTemp);
            }

            EventSystem.SendEvent(Event_OpActivity.RecvOpActiDoHistory, data);
            return true;
        }
    }
}
