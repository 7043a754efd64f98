/*
 * Request message carrying one uin. packData writes the header, the uin and then the tail; getData
 * reads the header and then the uin in the same order.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public   class protoBroadcastConfigRequest : MsgHead
    {  
        public uint uin;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
        }
            }
}
