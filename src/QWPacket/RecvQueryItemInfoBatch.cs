/*
 * Decodes a batch item-info reply, turns each entry into an ItemInfoModel and gives the whole list
 * to ItemsManager as the backpack items.
 */
using FishStructs;
using QWLib;
using System.Collections.Generic;
using QWData;

namespace QWPacket
{
    public class RecvQueryItemInfoBatch : RecvMsgBase
    {
        public RecvQueryItemInfoBatch()
        {
        }

        protected override bool OnRecv()
        {
            protoQueryItemInfoBatchResponse msg = new protoQueryItemInfoBatchResponse(msgdata);
            List<ItemInfoModel> items = new List<ItemInfoModel>();

            // An empty infoList still leads to SetBackpackItems, with an empty list.
            foreach(DictItemInfo t in msg.infoList)
            {
                ItemInfoModel item = new ItemInfoModel();
                // A plain cast, so a number with no matching ItemClass member still becomes an
                // enum value.
                item.itemClass = (ItemClass) t.itemClass;
                item.lifeCycle = t.reverse1;
                item.minPresentNum = t.minPresentNum;
                // Both itemId and itemTypeId take the entry's type id, so the model holds no
                // separate item id.
                item.itemId = t.itemTypeId;
                item.itemTypeId = t.itemTypeId;
                item.buyCurrencyType = t.buyCurrencyType;
                item.buyPrice = t.buyPrice;
                item.sellCurrencyType = t.sellCurrencyType;
                item.sellPrice = t.sellPrice;
                item.itemName = t.itemName;
                item.itemDesc = t.itemDesc;
                item.pngUrl = t.pngUrl;
                item.reverse2 = t.reverse2;
                item.reverse3 = t.reverse3;
                item.reverse4 = t.reverse4;
                item.reverse5 = t.reverse5;
                item.reverse6 = t.reverse6;
                items.Add(item);
            }

            ItemsManager.Instance.SetBackpackItems(items);
            return true;
        }
    }
}
