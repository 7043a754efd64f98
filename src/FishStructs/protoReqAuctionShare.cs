/*
 * Auction share message with an item id, a period count and a share count, written in that order
 * between the header and the tail.
 */
namespace FishStructs
{
    public class protoReqAuctionShare : MsgHead
    {
        public uint itemId;//Required, Auction ID
        public uint periods;//Required, Auction Periods
        public uint shareCount;//Required, Share Periods

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(itemId);
            ba.write(periods);
            ba.write(shareCount);
            packTail(ba);
        }

        /// <summary>
        /// Reads the three values in the order packData wrote them, after consuming the header.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref itemId);
            ba.read(ref periods);
            ba.read(ref shareCount);
        }
    }
}
