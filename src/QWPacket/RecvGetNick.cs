/*
 * Parses a nickname-update response and broadcasts its number through the recUserNickChged hall
 * event.
 */
using FishStructs;
using QWLib;
using QWPacket;

namespace QWPacket
{
    public class RecvGetNick : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            GetNickIfUpdateRespone respone = new GetNickIfUpdateRespone(msgdata);
            EventSystem.SendEvent(Event_Hall.recUserNickChged, respone.number);
            return true;
        }
    }
}
