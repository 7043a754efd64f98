/*
 * Encodes a fishing request carrying the user id and the chosen fishingBait value. packData writes
 * the header, uin, fishingBait and the tail, and getData reads the header and the two fields back
 * in the same order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 钓鱼请求协议
    /// </summary>
    public class protoFishingAngleRequest : MsgHead
    {
        //变量
        public uint uin;
        public uint fishingBait;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(fishingBait);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref fishingBait);
        }
    }
}
