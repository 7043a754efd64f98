/*
 * Returns the result of a rod switch together with the rod id and its durability. These three uint
 * fields are written after the header and before the tail, and getData reads them back in the same
 * order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 捕鱼切换鱼竿响应协议
    /// </summary>
    public class protoFishingChangeRodResponse : MsgHead
    {
        //变量
        public uint result;
        public uint fishingRodId;
        public uint durability;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(fishingRodId);
            ba.write(durability);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref fishingRodId);
            ba.read(ref durability);
        }
    }
}
