/*
 * Request naming a mail_id and a uin. The constructor sets protocol_id to READ_NEWMAIL_REQUEST,
 * and both fields are written and read after the header, mail_id first.
 */
namespace FishStructs
{
    public class ReadNewMailRequest : MsgHead
    {
        public ReadNewMailRequest()
        {
            protocol_id = (uint)MsgType.READ_NEWMAIL_REQUEST;
        }

        public uint mail_id;
        public uint uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(mail_id);
            ba.write(uin);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref mail_id);
            ba.read(ref uin);
        }
    }
}
