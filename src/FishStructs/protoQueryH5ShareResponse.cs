/*
 * Response message whose body is one signed int, result, placed after the common header: packData
 * frames it with packHeader and packTail, and getData reads the header and then that value.
 */
namespace FishStructs
{
    public class protoQueryH5ShareResponse:MsgHead
    {
        public int result;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.result);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref this.result);
        }
    }
}
