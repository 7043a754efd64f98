/*
 * Compound result message: a signed result code and the target item type, packed between header
 * and tail and decoded immediately when built from a byte array.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoItemCompoundResponse : MsgHead
    {
        /// <summary>
        /// Signed, unlike the uint target id that follows it on the wire.
        /// </summary>
        public int result;
        public uint targetItemTypeId;

        public protoItemCompoundResponse()
        {
        }

        public protoItemCompoundResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.result);
            ba.write(this.targetItemTypeId);
            this.packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.targetItemTypeId);
        }
    }
}
