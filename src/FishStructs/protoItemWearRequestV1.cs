/*
 * Same three-uint body as protoItemWearRequest, but the constructor stamps the V1 wear request id.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoItemWearRequestV1 : MsgHead
    {
        public protoItemWearRequestV1()
        {
            // Set once here so callers only fill in uin, itemTypeId and type before packing.
            protocol_id = (uint)MsgType.ITEM_WEAR_REQUEST_V1;
        }

        public uint uin;
        public uint itemTypeId;
        public uint type;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemTypeId);
            ba.write(this.type);
            // packTail follows the body, matching the header, body, tail order every packData in
            // these messages uses.
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.type);
        }
    }
}
