/*
 * Notifies that a user's rod changed. uin and fishingRodId follow the base header, packData
 * appends the tail, and getData reads the same two fields back in order. Its layout matches
 * protoFishingChangeRodRequest field for field.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// 捕鱼修改鱼竿通知协议
    /// </summary>
    public class protoFishingChangeRodNotify : MsgHead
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
