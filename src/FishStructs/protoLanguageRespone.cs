/*
 * Message with a uint languageId and a string value, written by packData between header and tail
 * and read back by getData in the same order.
 */
namespace FishStructs
{
    public class protoLanguageRespone : MsgHead
    {
        public uint languageId;
        public string value;

        public protoLanguageRespone()
        {
        }

        public protoLanguageRespone(byte[] data) : this()
        {
            // The default constructor runs first through this(), then the raw bytes are wrapped
            // and decoded, so the object is filled once construction ends.
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.languageId);
            ba.write(this.value);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.languageId);
            ba.read(ref this.value);
        }
    }
}
