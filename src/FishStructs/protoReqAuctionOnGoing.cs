/*
 * Request for one user's ongoing auctions, starting from indexBegin. Both fields follow the
 * header, with uin first, and are read in the same order.
 */
namespace FishStructs
{
    public class protoReqAuctionOnGoing : MsgHead
    {
        public uint uin;//Required,User Identityle
        public uint indexBegin;//Required,The first index value of the current request
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(indexBegin);
            packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref indexBegin);
        }
    }
}
