/*
 * Parses a sell-item reply into a SellBackpackItemResultInfo with the result code, currency type
 * and currency amount, then raises OnRecvSellBackpackItemResponse. The backpack data itself is not
 * touched here.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvSellBackpackItem : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoSellItemResponse recvMsg = new FishStructs.protoSellItemResponse(msgdata);
           var result = new SellBackpackItemResultInfo();
           result.result = recvMsg.result;
           result.currencyType = recvMsg.currencyType;
           result.currencyValue  = recvMsg.currencyValue;
           
            EventSystem.SendEvent(Event_Backpack.OnRecvSellBackpackItemResponse,result);
           
          
            return true;
        }
    }
}
