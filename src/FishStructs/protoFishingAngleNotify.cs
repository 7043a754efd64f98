/*
 * Packs and unpacks a two-field fishing notification. After the base header come uin and then
 * fishId, each written by packData and read back by getData in that same order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 钓鱼通知协议
    /// </summary>
    public class protoFishingAngleNotify : MsgHead
    {
        //变量
        public uint uin;
        public uint fishId;
        //打包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(fishId);
            packTail(ba);
        }

        //解包
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref fishId);
        }
    }
}
