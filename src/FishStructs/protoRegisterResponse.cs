/*
 * Registration reply with result, note, uin and nick. They are written in that order between the
 * header and the tail, and read back in the same order after the header.
 */
namespace FishStructs
{
    public class protoRegisterResponse : MsgHead
    {
        public uint result;//Requird 0 success 1 fail
        public string note;
        public uint uin;
        public string nick;
        public protoRegisterResponse()
        {
        }

        /// <summary>
        /// Decodes the given bytes at once, so the new object's fields are filled from the raw
        /// message.
        /// </summary>
        public protoRegisterResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write( result );

            ba.write( note );

            ba.write( uin );

            ba.write( nick );

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref result);

            ba.read(ref note);

            ba.read(ref uin);

            ba.read(ref nick);
        }
    }
}
