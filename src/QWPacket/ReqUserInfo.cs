/*
 * Queries the game server for user info on whichever uin the caller passes, not only the current
 * user.
 */
using QWLib;
using UnityEngine;

namespace QWPacket
{
    public class ReqUserInfo:ReqMsgBase
    {
        public void Request(uint uin)
        {
            FishStructs.protoQueryUserInfoRequest req = new FishStructs.protoQueryUserInfoRequest();
            req.uin = uin;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
