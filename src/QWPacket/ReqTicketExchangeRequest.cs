/*
 * Builds a ticket exchange request with the current user's uin, item type and count, and sends it
 * to the game server.
 */
using QWData;
using QWLib;
using FishStructs;

namespace QWPacket
{
    public class ReqTicketExchangeRequest : ReqMsgBase
    {
        public void Request(uint itemId,uint count)
        {
            TicketExchangeRequest req = new TicketExchangeRequest();
            req.uin = DataModule<DataUser>.Instance.uin;
            req.item_typeid = itemId;
            // The cast to int turns counts above int.MaxValue negative.
            req.num = (int)count;

            Send(req, ServerType.GAME_SERVER);
        }
    }
}
