/*
 * Request message whose body is one uint, uin, placed after the shared header: packData writes it
 * between packHeader and packTail, and getData reads the header and then that value.
 */
namespace FishStructs
{
    public class protoQueryH5ShareRequest:MsgHead
    {
        public uint uin;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.uin);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref this.uin);
        }
    }
}
