/*
 * Sends a request to open a drift bottle, giving its id and the password entered for it, to the
 * game server.
 */
using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleOpen : QWLib.ReqMsgBase
    {
        public ReqDriftBottleOpen()
        {
        }

        public void req(string id, string pwd)
        {
            protoDriftBottleOpenRequest req = new protoDriftBottleOpenRequest();
            req.id = id;
            req.pwd = pwd;

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }

}
