/*
 * Request message whose body is one uin; packData places it between packHeader and packTail, and
 * getData reads the header and then that uin.
 */
namespace FishStructs
{
    public class protoQuerySignInRequest:MsgHead
    {
        public uint uin;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
