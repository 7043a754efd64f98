/*
 * Parses a present reply, casts its result to int into a ResultInfo, and publishes it as the
 * recvPresentBarbetteNotify UI event without changing local state.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvPresentBarbette : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoPresentResponse recvMsg = new FishStructs.protoPresentResponse(msgdata);
            
            var result = new ResultInfo();
            result.result = (int)recvMsg.result;
             
            EventSystem.SendEvent(Event_UI.recvPresentBarbetteNotify,result);
          
            return true;
        }
    }
}
