/*
 * Builds an item-wear request carrying the current user's uin, the item type id and the type flag,
 * and sends it to the game server.
 */
using FishStructs;
using QWData;
using QWLib;
using UnityEngine;
public class ReqEquippingItem : ReqMsgBase
{
    public void req(uint typeId,uint type)
    {
         FishStructs.protoItemWearRequestV1 protoItemRequest = new FishStructs.protoItemWearRequestV1();
        protoItemRequest.uin = QWData.DataModule<DataUser>.Instance.uin;
        protoItemRequest.itemTypeId = typeId;
        protoItemRequest.type = type;
        Send(protoItemRequest, ServerType.GAME_SERVER);
    }
}
