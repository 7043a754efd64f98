/*
 * Encodes a rod purchase request whose fields are uin, fishingRodId and num. They are written
 * after the base header in that order and read back the same way by getData.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 捕鱼购买鱼竿请求协议
    /// </summary>
    public class protoFishingBuyRodRequest : MsgHead
    {
        //变量
        public uint uin;
        public uint fishingRodId;
        public uint num;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(fishingRodId);
            // num is a uint, so this message cannot carry a negative quantity.
            ba.write(num);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref fishingRodId);
            ba.read(ref num);
        }
    }
}
