/*
 * Holds a single string result and moves it through a ByteArray: header, string, then tail on
 * packing, and header then string on reading.
 */
namespace FishStructs
{
    public class AlnonixResultRespone : MsgHead
    {
        public string result;  // 结果

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out result);
        }
    };
}
