/*
 * Parses a ticket exchange response from the message data, broadcasts its item type id as an
 * event, and reports success.
 */
using FishStructs;
using QWLib;

namespace QWPacket
{
    public class RecvTicketExchangeRespone : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            TicketExchangeRespone rsp = new TicketExchangeRespone(msgdata);

            EventSystem.SendEvent(Event_UI.recvReqTicketExchangeNotify, rsp.item_typeid);

            return true;
        }
    }
}
