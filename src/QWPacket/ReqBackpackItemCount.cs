/*
 * Builds a query for the count of one item type, tagged with the current user's uin, and sends it
 * to the game server.
 */
using FishStructs;
using QWData;
using UnityEngine;
using QWLib;

namespace QWPacket
{
    public class ReqBackpackItemCount : ReqMsgBase
    {
        public ReqBackpackItemCount() : base()
        {
        }

        public void Send(uint itemTypeId)
        {
            protoQueryPackageItemNumRequest proto = new protoQueryPackageItemNumRequest();
            proto.uin = DataModule<DataUser>.Instance.uin;
            proto.itemTypeId = itemTypeId;

            Send(proto, ServerType.GAME_SERVER);
        }
    }
}
