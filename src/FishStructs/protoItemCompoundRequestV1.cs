/*
 * Compound request that also carries a quantity; its body is the three uints of
 * protoItemCompoundRequest followed by num.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoItemCompoundRequestV1 : MsgHead
    {
        public protoItemCompoundRequestV1()
        {
            // Set at construction so callers only fill in the body fields before packing.
            protocol_id = (uint)MsgType.ITEM_COMPOUND_REQUEST_V1;
        }

        public uint uin;
        public uint itemTypeId;
        public uint targetItemTypeId;
        public uint num;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemTypeId);
            ba.write(this.targetItemTypeId);
            // num is written after the target id and read back last in getData; the two orders
            // must match or every field after the mismatch is misread.
            ba.write(this.num);
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.targetItemTypeId);
            ba.read(ref this.num);
        }
    }
}
