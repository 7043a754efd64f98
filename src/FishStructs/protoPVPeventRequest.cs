/*
 * Serializes a request holding uin, roomId and eventType. packData writes them between packHeader
 * and packTail, and getData reads them back after getHeader in matching order.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPeventRequest : MsgHead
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
            // Any field added here must be added at the same position in packData, or later values
            // shift.
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref eventType);
        }
    }
}
