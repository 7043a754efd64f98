/*
 * Sends a change-password request carrying the bottle id and the new password, as given by the
 * caller, to the game server.
 */
using FishStructs;
 
namespace QWPacket
{
    public class ReqDriftBottleChangePwd : QWLib.ReqMsgBase
    {
        public ReqDriftBottleChangePwd()
        {
        }

        public void req(string id, string pwd)
        {
            protoDriftBottleChangePwdRequest req = new protoDriftBottleChangePwdRequest();
            req.id = id;
            req.pwd = pwd;

            Send(req, QWLib.ServerType.GAME_SERVER);
        }
    }

}
