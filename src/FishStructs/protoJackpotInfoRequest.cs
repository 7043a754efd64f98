/*
 * Jackpot info request carrying a user and a room id, written and read as two uints between header
 * and tail.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoJackpotInfoRequest : MsgHead
    {
        public uint uin;
        public uint roomId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.roomId);
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            // roomId is read last, after uin, to match packData.
            ba.read(ref this.roomId);
        }
    }
}
