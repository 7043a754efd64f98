/*
 * Uses the same body layout as the first wealth rank request, uin then type after the header.
 * Here, though, the constructor sets protocol_id to WEALTH_RANK_REQUEST_V2, so each new instance
 * carries that message id before packData runs.
 */
namespace FishStructs
{
    public class protoWealthRankRequestV2 : MsgHead
    {
        public protoWealthRankRequestV2()
        {
            protocol_id = (uint)MsgType.WEALTH_RANK_REQUEST_V2;
        }

        public uint uin;
        public uint type;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            {
                ba.write(uin);
                ba.write(type);
            }
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out type);
        }
    }
}
