/*
 * Encodes a room response of four uints: uin, roomId, eventType and errorCode. They are written
 * between header and tail, and read after the header in the same order.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPeventRoomRespone : MsgHead
    {
        public uint uin;

        public uint roomId;

        public uint eventType;

        public uint errorCode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(eventType);
            ba.write(errorCode);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref eventType);
            // errorCode is the fourth value, so a reader must consume the first three fields
            // before reaching it.
            ba.read(ref errorCode);
        }
    }
}
