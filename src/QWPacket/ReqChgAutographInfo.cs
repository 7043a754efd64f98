/*
 * Sends a hall account-info update for the current user, forwarding the caller's type and value to
 * the game server exactly as given.
 */
using QWLib;
using UnityEngine;

namespace QWPacket
{
    public class ReqChgAutographInfo:ReqMsgBase
    {
        public void req(uint type,string value)
        {
            FishStructs.protoHallUpdateAcctInfoRequest req = new FishStructs.protoHallUpdateAcctInfoRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            req.type = type;
            req.value = value;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
