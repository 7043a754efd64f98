namespace FishStructs
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Wear result: a signed result code followed by the item type id and type as uints, in header,
    /// body, tail order.
    /// </summary>
    public class protoItemWearResponse : MsgHead
    {
        public int result;
        public uint itemTypeId;
        public uint type;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.result);
            ba.write(this.itemTypeId);
            ba.write(this.type);
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // Fields are read in the same order packData writes them; reordering either side
            // misaligns every later field.
            this.getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.type);
        }
    }
}
