/*
 * Reply to an item purchase with a signed result, the item type and a total count. packData and
 * getData handle these fields in that order after the header, with packData adding the tail.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public   class protoBuyItemResponse : MsgHead 
    { 
        //执行结果
        public int result;
        //物品类型ID
        public uint item_typeid;
        //总数量
        public uint num;
        public protoBuyItemResponse()
        {
        }

        /// <summary>
        /// Decodes the given bytes right away through getData, so a received buffer becomes a
        /// filled reply in one step.
        /// </summary>
        public protoBuyItemResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(result);
            ba.write(item_typeid);
            ba.write(num);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out result);
            ba.read(out item_typeid);
            ba.read(out num);
        }
            }
}
