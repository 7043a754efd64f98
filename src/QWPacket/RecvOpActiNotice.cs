/*
 * Wraps a notice response's activity id and notice list in an OpActivityNoticeModel and raises
 * RecvOpActiNotice with it; nothing is cached.
 */
using QWLib;

using FishStructs;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvOpActiNotice : RecvMsgBase
    {
        public RecvOpActiNotice()
        { }

        protected override bool OnRecv()
        {

            FishStructs.protoOpActiNoticeResponse protos = new FishStructs.protoOpActiNoticeResponse(msgdata);
            OpActivityNoticeModel opActivityNoticeModel = new OpActivityNoticeModel();
            opActivityNoticeModel.acti_id = protos.acti_id;
            // The model does not create a list of its own; it takes whatever the response holds.
            opActivityNoticeModel.notice_list = protos.notice_list;
            EventSystem.SendEvent(Event_OpActivity.RecvOpActiNotice, opActivityNoticeModel);
            return true;
        }
    }
}
