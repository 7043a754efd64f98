/*
 * Wear request with user, item type and a type value, serialized as three uints in that order
 * between header and tail.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoItemWearRequest : MsgHead
    {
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
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // The header is read first so the body fields are taken from the position after it,
            // mirroring packHeader running before the body in packData.
            this.getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.type);
        }
    }
}
