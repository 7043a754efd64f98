/*
 * Reply carrying one signed result code. packData places it between the header and the tail;
 * getData reads it right after the header as an int rather than a uint.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoBroadcastMsgResponse : MsgHead
    { 
        public int result;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out result);
        }
            }
}
