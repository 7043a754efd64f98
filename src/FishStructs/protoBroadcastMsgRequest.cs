/*
 * Request carrying a uin and a message string. packData writes the header, the uin, the message
 * and then the tail; getData reads the header, the uin and the message in that order, which both
 * sides must keep.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoBroadcastMsgRequest : MsgHead
    { 
        public uint uin;
        public string message;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(message);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out message);
        }
            }
}
