/*
 * Reply pairing a signed result with a uint roomId. packData writes result and then roomId inside
 * the header and tail, and getData reads them in that same order after the header.
 */
namespace FishStructs
{
    public class protoVipRoomSignUpStatusResponse : MsgHead
    {
        
        public int result;
        public uint roomId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                ba.write(result);
                ba.write(roomId);
            }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out result);
            ba.read(out roomId);
        }
    }
}
