/*
 * Response holding one uint ticket. The byte-array constructor wraps the raw bytes in a ByteArray
 * and parses them at once through getData, which reads the header and then the ticket.
 */
namespace FishStructs
{
    public class QueryVipFishRewardRespone : MsgHead
    {
        public uint ticket;

        public QueryVipFishRewardRespone()
        {
        }

        public QueryVipFishRewardRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(ticket);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref ticket);
        }
    }
}
