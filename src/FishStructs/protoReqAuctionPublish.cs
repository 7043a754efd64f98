namespace FishStructs
{
    /// <summary>
    /// Paged publish listing request; type picks 1 for today or 2 for history.
    /// </summary>
    public class protoReqAuctionPublish : MsgHead
    {
        public uint uin;//Required, User Identityle
        public uint indexBegin;//Required, The first index value of the current request record
        public uint type;//Required, 1. Today, 2. History

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            ba.write(indexBegin);

            // type comes after the paging fields, so the reader expects it third.
            ba.write(type);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref uin);

            ba.read(ref indexBegin);

            ba.read(ref type);
        }
    }
}
