/*
 * Serializes an invite message with five uints (uin, roomId, betting, bettingMode, losePoint)
 * followed by a nickname string. packData writes them between header and tail, and getData reads
 * them in the same order.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPinviteNotify : MsgHead
    {
        public uint uin;

        public uint roomId;

        public uint betting;

        public uint bettingMode;

        public uint losePoint;

        public string nickname;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(betting);
            ba.write(bettingMode);
            ba.write(losePoint);
            // The string goes last, after all fixed-width uints, and uses ByteArray's string
            // overload.
            ba.write(nickname);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref roomId);
            ba.read(ref betting);
            ba.read(ref bettingMode);
            ba.read(ref losePoint);
            ba.read(ref nickname);
        }
    }
}
