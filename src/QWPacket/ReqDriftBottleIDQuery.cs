/*
 * Sends a query for a single drift bottle, identified only by its id string, to the game server.
 */
using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleIDQuery : QWLib.ReqMsgBase
    {
        public ReqDriftBottleIDQuery()
        {
        }

        public void req(string id)
        {
            protoDriftBottleQueryRequest req = new protoDriftBottleQueryRequest();
            req.id = id;

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }
}
