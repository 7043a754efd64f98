/*
 * Builds the item-use request: uin, item type id, quantity and item id, packed as four consecutive
 * uints between the header and tail. getData reads them back in the same order.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoUseItemRequest : MsgHead
	{
        /// <summary>
        /// The constructor sets protocol_id to USE_ITEM_REQUEST, so each instance is tagged with
        /// this message type without the caller setting it.
        /// </summary>
        public protoUseItemRequest()
        {
            protocol_id = (uint)MsgType.USE_ITEM_REQUEST;
        }

        public uint uin;
        public uint itemTypeId;
        public uint num;
        public uint itemId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.uin);
            ba.write(this.itemTypeId);
            ba.write(this.num);
            ba.write(this.itemId);
            packTail(ba);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.uin);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.num);
            ba.read(ref this.itemId);
        }
	}
}
