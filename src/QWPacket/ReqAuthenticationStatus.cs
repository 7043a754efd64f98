/*
 * Submits the given id number and name, together with the current user's uin, to the game server
 * as a hall id-info submission.
 */
using QWLib;
using QWData;
using UnityEngine;

namespace QWPacket
{
    public class ReqAuthenticationStatus:ReqMsgBase
    {
        public void req(string id,string name)
        {
            FishStructs.protoHallSubmitIdInfoRequest req = new FishStructs.protoHallSubmitIdInfoRequest();
            req.uin = DataModule<DataUser>.Instance.uin;
            req.idNo = id;
            req.name = name;
            Send(req, ServerType.GAME_SERVER);
        }
    }
}
