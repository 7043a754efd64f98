/*
 * Carries the outcome of a fishing attempt as five uint fields: result, getCoin, fishId, fishValue
 * and durability, written after the base header and before the tail. getData reads them in exactly
 * this order, so inserting or reordering a field means changing both methods together.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 钓鱼响应协议
    /// </summary>
    public class protoFishingAngleResponse : MsgHead
    {
        //变量
        public uint result;
        public uint getCoin;
        public uint fishId;
        public uint fishValue;
        public uint durability;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(getCoin);
            ba.write(fishId);
            ba.write(fishValue);
            ba.write(durability);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref getCoin);
            ba.read(ref fishId);
            ba.read(ref fishValue);
            ba.read(ref durability);
        }
    }
}
