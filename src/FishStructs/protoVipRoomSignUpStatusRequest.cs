/*
 * Request carrying a single roomId: packData writes it between packHeader and packTail, and
 * getData reads it back right after getHeader, so both sides expect exactly one uint after the
 * header.
 */
namespace FishStructs
{
    public class protoVipRoomSignUpStatusRequest : MsgHead
    {
        public uint roomId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                ba.write(roomId);
            }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out roomId);
        }
    }
}
