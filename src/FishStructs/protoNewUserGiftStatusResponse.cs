/*
 * Response message with a single int newuser; besides the empty constructor, a byte[] constructor
 * decodes raw bytes through getData, reading the header and then newuser.
 */
namespace FishStructs
{
    public class protoNewUserGiftStatusResponse : MsgHead
    {
        public int newuser;

        public protoNewUserGiftStatusResponse()
        {
        }

        public protoNewUserGiftStatusResponse(byte[] data) : this()
        {
            // The default constructor runs first through this(), then the buffer is parsed into
            // this instance.
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.newuser);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.newuser);
        }
    }
}
