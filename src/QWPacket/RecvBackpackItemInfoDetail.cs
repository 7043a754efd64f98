/*
 * Turns a server reply about one backpack item into a BackpackItemInfoDetailModel and hands it to
 * the backpack manager singleton. Most fields are copied across as they are. Several numeric flags
 * become booleans by comparing them with 1, and whether the item can be sold comes from its price.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvBackpackItemInfoDetail : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoPackageItemInfoResponse recvMsg = new FishStructs.protoPackageItemInfoResponse(msgdata);
            
             var itemInfo = new BackpackItemInfoDetailModel();
            itemInfo.itemId = recvMsg.itemId;
           
            itemInfo.lifeCycle = recvMsg.lifeCycle;
           
            itemInfo.sellPrice = recvMsg.sellPrice;
            
             // A sell price of 0 gives false, and any nonzero price, such as 50, gives true.
             itemInfo.canSellInBackpack = (recvMsg.sellPrice != 0);
            itemInfo.sellCurrencyType = recvMsg.sellCurrencyType;
           
           itemInfo.funcPtr = recvMsg.funcPtr;
       
            itemInfo.buyPrice = recvMsg.buyPrice;
           
            itemInfo.buyCurrencyType = recvMsg.buyCurrencyType;
            // Only the exact value 1 counts as true for these flags, so 0, 2 or any other value
            // gives false.
            itemInfo.canBuyInBackpack = recvMsg.bagSell == 1;
            itemInfo.canUseInBackpack = recvMsg.bagUse == 1;
           
           itemInfo.disappear = recvMsg.disappear == 1;
           
           itemInfo.cooldown = recvMsg.cooldown;
           
           itemInfo.desc = recvMsg.desc;

            itemInfo.giveMinCount = recvMsg.maxUseCount;

            itemInfo.compositCount = recvMsg.compositCount;
           
            MonoManagerBase<BackpackManager, IBackpackManager>.Instance.SetBackpackItemInfoDetail(itemInfo);
           
          return true;
        }
    }
}
