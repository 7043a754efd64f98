/*
 * Request message holding uin and actiId, which packData writes after the header and before the
 * tail and getData reads back after the header.
 */
namespace FishStructs
{
    public class protoLotteryDrawRequest : MsgHead
    {
        public uint uin;

        public uint actiId;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.actiId);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            // Reads follow the write order; swapping these two uint reads would silently exchange
            // the two values.
            ba.read(ref this.uin);
            ba.read(ref this.actiId);
        }
    }
}
