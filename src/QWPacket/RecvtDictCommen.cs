/*
 * Parses a common-dict response from the received bytes and broadcasts its entry list on the
 * recvDictCommen event.
 */
using QWLib;

using FishStructs;
namespace QWPacket
{
    public class RecvtDictCommen : RecvMsgBase
    {

        protected override  bool OnRecv()
        {
            protoCommonDictResponse rsp = new protoCommonDictResponse(msgdata);
            EventSystem.SendEvent(Event_Commen.recvDictCommen, rsp.vecDictCommon);
            return true;
        }
    }
}
