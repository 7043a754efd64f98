/*
 * Packs a single uin between the MsgHead header and tail, and getData reads that uin straight
 * after the header.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPinfoRequest : MsgHead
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
