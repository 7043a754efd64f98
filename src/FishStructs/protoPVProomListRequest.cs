/*
 * Packs one uin between the MsgHead header and tail, and getData reads that uin immediately after
 * the header.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVProomListRequest : MsgHead
    {
        public uint uin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
