/*
 * Converts a message of three uints (uin, roomId, eventType) to and from a ByteArray. packData
 * writes the MsgHead header, the fields, then the tail, and getData reads the header and then the
 * fields in the same order.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPeventNotify : MsgHead
    {
        public uint uin;

        public uint roomId;

        public uint eventType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(eventType);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // getData reads no tail, so the three reads must stay in packData's write order.
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref eventType);
        }
    }
}
