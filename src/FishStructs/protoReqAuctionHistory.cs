/*
 * Auction history request for one item. itemId and then indexBegin go between the header and the
 * tail, and getData expects them in that order.
 */
namespace FishStructs
{
    public class protoReqAuctionHistory : MsgHead
    {
        public uint itemId;
        public uint indexBegin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(itemId);
            ba.write(indexBegin);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref itemId);
            ba.read(ref indexBegin);
        }
    }
}
