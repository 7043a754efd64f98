/*
 * Auction item info request carrying only a user id, written between the header and the tail and
 * read after the header.
 */
namespace FishStructs
{
    public class protoReqAuctionItemInfo : MsgHead
    {
        public uint uin;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
