/*
 * Response holding an unsigned act_key and a signed status. Both are written and read after the
 * header in that order, and packData adds a tail after them.
 */
namespace FishStructs
{
    public class QuerySharpTimeGiftRespone : MsgHead
    {
        public uint act_key;
        public int status;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(act_key);
            ba.write(status);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref act_key);
            ba.read(ref status);
        }
    }
}
