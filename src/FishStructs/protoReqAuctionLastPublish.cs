namespace FishStructs
{
    /// <summary>
    /// Paged request for a user's last published auctions.
    /// </summary>
    public class protoReqAuctionLastPublish : MsgHead
    {
        public uint uin;//Required, User Identityle
        public uint indexBegin;//Required, The first index value of the current request record

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            // indexBegin is the first record wanted; a later page raises it.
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
