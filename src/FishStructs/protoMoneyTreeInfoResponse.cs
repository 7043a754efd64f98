/*
 * Response message with coin, firstFlag, leftTimes and yesterdayCoin, serialized in that order
 * between header and tail and parsed back in the same order.
 */
namespace FishStructs
{
    public class protoMoneyTreeInfoResponse : MsgHead
    {
        public uint coin;

        public int firstFlag;

        public int leftTimes;

        public uint yesterdayCoin;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.coin);
            // firstFlag and leftTimes are signed ints, unlike the uint coin values written before
            // and after them.
            ba.write(this.firstFlag);
            ba.write(this.leftTimes);
            ba.write(this.yesterdayCoin);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.coin);
            ba.read(ref this.firstFlag);
            ba.read(ref this.leftTimes);
            ba.read(ref this.yesterdayCoin);
        }
    }
}
