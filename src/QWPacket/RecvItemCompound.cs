/*
 * Reads a compound reply and copies its result code and target item type id into an
 * ItemCompoundRequestInfo. It then broadcasts that object as the recvItemCompoundNotify UI event,
 * and nothing is stored locally.
 */
using QWLib;
using QWData;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvItemCompound:RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoItemCompoundResponse recvMsg = new FishStructs.protoItemCompoundResponse(msgdata);
            var  itemCompoundResultInfo = new ItemCompoundRequestInfo();
            itemCompoundResultInfo.result = recvMsg.result;
            itemCompoundResultInfo.itemTypeId = recvMsg.targetItemTypeId;
            
			EventSystem.SendEvent(Event_UI.recvItemCompoundNotify,itemCompoundResultInfo);

            
            return true;
        }
    }
}
