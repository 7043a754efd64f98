/*
 * Request carrying a user uin and an activity id. packData writes header, uin, actiId and tail in
 * that order, and getData reads the same order without a tail.
 */
namespace FishStructs
{
    public class protoWinLotteryInfoRequest : MsgHead
    {
        public uint uin;
        public uint actiId;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(actiId);
            packTail(ba);
        }
        
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref actiId);
        }
        
    }
}
