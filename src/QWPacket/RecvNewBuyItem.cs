/*
 * Parses a buy-item reply into a BuyBackpackItemResultInfo holding the result code, item type id
 * and count. It then raises OnRecvBuyBackpackItemResponse so backpack listeners can react.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    /// <summary>
    /// 收到购买物品消息
    /// </summary>
    public class RecvNewBuyItem : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoBuyItemResponse recvMsg = new FishStructs.protoBuyItemResponse(msgdata);
           var result = new BuyBackpackItemResultInfo();
           
              result.result = recvMsg.result;
              result.itemId = recvMsg.item_typeid;
              result.num = recvMsg.num;
            
            EventSystem.SendEvent(Event_Backpack.OnRecvBuyBackpackItemResponse,result);
            return true;
        }
    }
}
