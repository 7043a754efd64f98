/*
 * Request carrying two uints, uin then type, written between packHeader and packTail and read back
 * after getHeader in the same order. Swapping the two writes would make the reader take uin as
 * type and type as uin.
 */
namespace FishStructs
{
    public class protoWealthRankRequest : MsgHead
    {
        public uint uin;
        public uint type;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                ba.write(uin);
                ba.write(type);
            }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out type);
        }
    }
}
