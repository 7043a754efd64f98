/*
 * Asks to switch to another rod, sending uin and then fishingRodId after the shared header.
 * getData must read the fields in that exact order, because it depends on the sequence packData
 * writes.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 捕鱼切换鱼竿请求协议
    /// </summary>
    public class protoFishingChangeRodRequest : MsgHead
    {
        //变量
        public uint uin;
        public uint fishingRodId;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(fishingRodId);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref fishingRodId);
        }
    }
}
