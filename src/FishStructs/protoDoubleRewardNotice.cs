/*
 * Notice message carrying a seat id and a remaining time. packData writes the header, seatId,
 * timeLeft and tail, and getData reads the header, seatId and timeLeft back in that order, so both
 * sides must stay matched.
 */
namespace FishStructs
{
    public class protoDoubleRewardNotice : MsgHead
    {
        public short seatId;
        public int timeLeft;

        public protoDoubleRewardNotice()
        {
        }

        public protoDoubleRewardNotice(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(seatId);
            ba.write(timeLeft);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref seatId);
            ba.read(ref timeLeft);
        }
    }
}
