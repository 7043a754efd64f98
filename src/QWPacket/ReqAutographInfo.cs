/*
 * Asks the game server for account info of the current user, passing the caller-supplied type
 * through unchanged.
 */
using QWLib;
using UnityEngine;
namespace QWPacket
{
    public class ReqAutographInfo:ReqMsgBase
    {
        public void req( uint type)
        {
            FishStructs.protoQueryAcctInfoRequest req = new FishStructs.protoQueryAcctInfoRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            req.type = type;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
