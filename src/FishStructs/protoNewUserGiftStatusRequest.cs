/*
 * Request message carrying uin whose constructor sets protocol_id from
 * MsgType.NEWUSER_GIFT_STATUS_REQUEST, so every new instance is tagged with that id before any
 * field is filled or packed.
 */
namespace FishStructs
{
    public class protoNewUserGiftStatusRequest : MsgHead
    {
        public protoNewUserGiftStatusRequest()
        {
            protocol_id = (uint)MsgType.NEWUSER_GIFT_STATUS_REQUEST;
        }

        public uint uin;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
        }
    }
}
