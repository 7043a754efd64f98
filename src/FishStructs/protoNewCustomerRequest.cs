/*
 * Request message pairing uin with a channel string; packData writes them after the header and
 * before the tail, and getData reads them back in that order.
 */
namespace FishStructs
{
    public class protoNewCustomerRequest : MsgHead
    {
        public uint uin;

        public string channel;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.channel);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.channel);
        }
    }
}
