/*
 * Passes the parsed torpedo-item response object straight to recvSendTorpedoResponse listeners,
 * with no conversion into a model.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvSendTorpedo : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoUseTorpedoItemResponse recvMsg = new FishStructs.protoUseTorpedoItemResponse(msgdata);
            EventSystem.SendEvent(Event_UI.recvSendTorpedoResponse,recvMsg);
            
            return true;
        }
    }
}
