/*
 * Wear result with the same result, itemTypeId and type layout as protoItemWearResponse, plus a
 * constructor that decodes raw bytes directly.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoItemWearResponseV1 : MsgHead
    {
        public int result;
        public uint itemTypeId;
        public uint type;

        public protoItemWearResponseV1()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then wraps the bytes in a ByteArray and
        /// reads header and body, so the fields are set once construction returns.
        /// </summary>
        public protoItemWearResponseV1(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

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
            this.getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.type);
        }
    }
}
