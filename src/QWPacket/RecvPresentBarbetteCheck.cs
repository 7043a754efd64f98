/*
 * Parses a present check reply and copies its result, cast to int, and its value into a
 * PresentCheckInfo. That object is published as the recvPresentBarbetteCheckNotify UI event.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvPresentBarbetteCheck : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoPresentCheckResponse recvMsg = new FishStructs.protoPresentCheckResponse(msgdata);
            
            var result = new PresentCheckInfo();
            result.result = (int)recvMsg.result;
            result.value  = recvMsg.value;
            
            EventSystem.SendEvent(Event_UI.recvPresentBarbetteCheckNotify,result);
            
            return true;
        }
    }
}
