/*
 * Builds an id-info query with the user's uin once, in the constructor. Every req() call then
 * resends that same stored msg, so the uin is fixed at construction.
 */
using QWLib;
using UnityEngine;
using QWData;

namespace QWPacket
{
    public partial class ReqIdentificationStatus:ReqMsgBase
    {
        public ReqIdentificationStatus()
        {
            FishStructs.protoHallQueryIdInfoRequest req = new FishStructs.protoHallQueryIdInfoRequest();
            req.uin = DataModule<DataUser>.Instance.uin;
            msg = req;
        }

        public void req()
        {
            Send(msg, ServerType.GAME_SERVER);
        }
    }
}
