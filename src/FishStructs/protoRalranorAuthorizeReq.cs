/*
 * Request message of eight fields, a long userId, five strings and two uints, which packData
 * writes in declaration order between header and tail and getData reads back in the same order.
 */
namespace FishStructs
{
    public class protoRalranorAuthorizeReq : MsgHead
    {
        public long userId;

        public string account;

        public string reserve;

        public uint source;

        public uint version;

        public string channel;

        public string device_id;

        public string extra;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // userId is the only long; the strings and uints that follow are interleaved, so the
            // order of these writes is the wire layout.
            ba.write(this.userId);
            ba.write(this.account);
            ba.write(this.reserve);
            ba.write(this.source);
            ba.write(this.version);
            ba.write(this.channel);
            ba.write(this.device_id);
            ba.write(this.extra);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            // Reads must stay aligned with packData; adding a field to one method only misaligns
            // every value after it.
            ba.read(ref this.userId);
            ba.read(ref this.account);
            ba.read(ref this.reserve);
            ba.read(ref this.source);
            ba.read(ref this.version);
            ba.read(ref this.channel);
            ba.read(ref this.device_id);
            ba.read(ref this.extra);
        }
    }
}
