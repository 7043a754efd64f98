/*
 * Message pairing a seat id with a fish instance id. packData writes the header, seatId, fishInsId
 * and tail, and getData reads the header and the same two fields in the same order, so reordering
 * either side breaks decoding.
 */
namespace FishStructs
{
    public class protoDoubleRewardReady : MsgHead
    {
        public short seatId;
        public uint fishInsId;

        public protoDoubleRewardReady()
        {
        }

        public protoDoubleRewardReady(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(seatId);
            ba.write(fishInsId);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref seatId);
            ba.read(ref fishInsId);
        }
    }

}
