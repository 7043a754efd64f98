/*
 * Reply message carrying a single maxMsgLength value. packData writes the header, the value and
 * then the tail; getData reads the header and then the value, so the field sits right after the
 * header.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public   class protoBroadcastConfigResponse : MsgHead
    {
        public uint maxMsgLength;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(maxMsgLength);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out  maxMsgLength);
        }
            }
}
