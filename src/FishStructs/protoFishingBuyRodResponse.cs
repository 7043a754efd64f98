/*
 * Uses the purchase request's layout with result in place of uin. result, fishingRodId and num
 * follow the header, and getData reads them in that order, so both methods must change together
 * whenever a field is added.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 捕鱼购买鱼竿响应协议
    /// </summary>
    public class protoFishingBuyRodResponse : MsgHead
    {
        //变量
        public uint result;
        public uint fishingRodId;
        public uint num;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(fishingRodId);
            ba.write(num);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref fishingRodId);
            ba.read(ref num);
        }
    }
}
