/*
 * Copies a submit response into an OpActivityDoModel and raises RecvOpActiDo with the model
 * itself. Unlike details, the result is not stored in DataOpActivity.
 */
using QWLib;
using FishStructs;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvOpActiDo : RecvMsgBase
    {
        public RecvOpActiDo()
        { }

        protected override bool OnRecv()
        {
            FishStructs.protoOpActiDoResponse protos = new FishStructs.protoOpActiDoResponse(msgdata);
            OpActivityDoModel data = new OpActivityDoModel();
            data.acti_id = protos.acti_id;
            data.result = protos.result;
            data.do_result = protos.do_result;
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiDo, data);
            return true;
        }
    }
}
