/*
 * Request to buy a number of items of one type for a uin, framed by the message header and tail;
 * both methods handle the fields in the order uin, item type, count.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoBuyItemRequest : MsgHead 
    { 
         public protoBuyItemRequest()
         {
             // Unlike the other messages here, this constructor presets protocol_id, so every new
             // instance has its id set without the caller assigning it.
             protocol_id = (uint)MsgType.HALL_BUY_ITEM_REQUEST;
         }

         //用户uin
        public uint uin;
        //物品类型ID
        public uint item_typeid;
        //数量
        public uint num;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            ba.write(num);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out item_typeid);
            ba.read(out num);
        }
            }
}
