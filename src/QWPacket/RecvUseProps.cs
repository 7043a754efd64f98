/*
 * Parses a use-item reply and forwards the protoUseItemResponse to recvUsePropsResponse listeners
 * unchanged, storing nothing.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvUseProps : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoUseItemResponse recvMsg = new FishStructs.protoUseItemResponse(msgdata);
            
            EventSystem.SendEvent(Event_UI.recvUsePropsResponse,recvMsg);
            return true;
        }
    }
}
