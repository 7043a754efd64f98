/*
 * Verification reply holding a single result value. It is packed as header, result, tail and read
 * back as header then result.
 */
namespace FishStructs
{
    public class protoRegisterVerifyResponse : MsgHead
    {
        public uint result;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref result);
        }
    }
}
