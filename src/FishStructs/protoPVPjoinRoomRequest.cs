/*
 * Holds uin and roomId. packData writes them between packHeader and packTail, and getData reads
 * them in that order after getHeader.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPjoinRoomRequest : MsgHead
    {
        public uint uin;

        public uint roomId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // The read order must match packData's, uin first.
            ba.read(ref uin);
            ba.read(ref roomId);
        }
    }
}
