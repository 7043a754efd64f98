using QWLib;
using FishStructs;
using QWNet;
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
            // This response comes from QWNet, not FishStructs, so its item type is
            // QWNet.OperateActivityResult.
            QWNet.protoOpActiDoHistoryResponse protos = new QWNet.protoOpActiDoHistoryResponse(msgdata);
            OpActivityDoHistoryModel data = new OpActivityDoHistoryModel();
            data.acti_id = protos.acti_id;
            data.history_result = protos.history_result;
            for (int i = 0; i < protos.do_result.Count; i++)
            {
                OperateActivityResult resultTemp = new OperateActivityResult();
                QWNet.OperateActivityResult resultExTemp = protos.do_result[i];
                resultTemp.do_id = resultExTemp.do_id;
                resultTemp.do_time = resultExTemp.do_time;
                resultTemp.status = resultExTemp.status;
                resultTemp.note = resultExTemp.note;
                resultTemp.rewardid = resultExTemp.rewardid;
                data.do_result.Add(resultTemp);
            }

            // History is passed only through the event. Nothing keeps it after the listeners
            // return.
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiDoHistory, data);
            return true;
        }
    }
}
