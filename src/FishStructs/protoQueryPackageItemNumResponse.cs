/*
 * Response pairing an itemTypeId with a num, both uints, after the header. It can be filled field
 * by field and serialized with packData. It can also be built straight from received bytes through
 * the byte[] constructor, which wraps them in a ByteArray and calls getData.
 */
namespace FishStructs
{
    public class protoQueryPackageItemNumResponse:MsgHead
    {
        public uint itemTypeId;

        public uint num;

        public protoQueryPackageItemNumResponse()
        {
        }

        public protoQueryPackageItemNumResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.itemTypeId);
            ba.write(this.num);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.num);
        }
    }
}
