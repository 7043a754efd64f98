/*
 * Request message that sets its protocol_id to HALL_QUERY_ITEM_NUM_REQUEST when constructed, then
 * carries uin and itemTypeId after the header, written and read in that order.
 */
namespace FishStructs
{
    public class protoQueryPackageItemNumRequest:MsgHead
    {
        public protoQueryPackageItemNumRequest()
        {
            // Because this is set in the constructor, each new instance carries this protocol id
            // without the caller assigning it.
            protocol_id = (uint)MsgType.HALL_QUERY_ITEM_NUM_REQUEST;
        }

        public uint uin;

        public uint itemTypeId;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemTypeId);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
        }
    }
}
