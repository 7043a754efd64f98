/*
 * Holds a single errorCode uint. packData places it between the MsgHead header and tail, and
 * getData reads it right after the header.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPmoraWhatRespone : MsgHead
    {
        public uint errorCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(errorCode);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref errorCode);
        }
    }
}
