/*
 * Asks the game server to take back the drift bottle with the given id; the outcome comes back as
 * a takeback response result.
 */
using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleTakeback : QWLib.ReqMsgBase
    {
        public ReqDriftBottleTakeback()
        {
        }

        public void req(string id)
        {
            protoDriftBottleTakebackRequest req = new protoDriftBottleTakebackRequest();
            req.id = id;

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }
}
