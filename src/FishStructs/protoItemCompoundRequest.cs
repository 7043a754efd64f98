/*
 * Holds a compound request naming a user, a source item type and a target item type, and packs or
 * unpacks them as three uints between header and tail.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoItemCompoundRequest : MsgHead
    {
        public uint uin;
        public uint itemTypeId;
        public uint targetItemTypeId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemTypeId);
            ba.write(this.targetItemTypeId);
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Reads in the same order packData writes: uin, itemTypeId, targetItemTypeId.
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.targetItemTypeId);
        }
    }
}
