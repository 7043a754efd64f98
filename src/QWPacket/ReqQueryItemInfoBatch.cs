/*
 * Sends the game server one request for details of several item types, tagged with the current
 * user's uin, with the caller's list placed in it directly.
 */
using QWData;
using FishStructs;
using System.Collections.Generic;
using QWLib;

namespace QWPacket
{
    public class ReqQueryItemInfoBatch : ReqMsgBase
    {
        public ReqQueryItemInfoBatch()
        {
        }

        public void Request(List<uint> items)
        {
            var proto = new protoQueryItemInfoBatchRequest();
            proto.uin = DataModule<DataUser>.Instance.uin;
            proto.vecItemTypeId = items;
            Send(proto, QWLib.ServerType.GAME_SERVER);
        }
    }
}
