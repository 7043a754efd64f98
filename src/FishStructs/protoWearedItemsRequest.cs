/*
 * Request carrying a single uin: packData places that uint between packHeader and packTail, and
 * getData reads it straight after getHeader, so the body is exactly one value.
 */
namespace FishStructs
{
    public class protoWearedItemsRequest : MsgHead
    {
        public uint uin;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                ba.write(uin);
            }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
        }
    }
}
