/*
 * Holds the reply to an item use: a signed result, the item type id and the quantity. These are
 * written in that order after the MsgHead header and read back in the same order by getData.
 */
namespace FishStructs
{
    using System.Runtime.CompilerServices;

    public class protoUseItemResponse : MsgHead
	{
        public int result;
        public uint itemTypeId;
        public uint num;

        public protoUseItemResponse()
        {
        }

        /// <summary>
        /// Decodes directly from raw bytes: after the parameterless constructor runs, the bytes are
        /// wrapped in a ByteArray and passed to getData, so the fields are filled when construction
        /// finishes.
        /// </summary>
        public protoUseItemResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
		{
            packHeader(ba);
            ba.write(this.result);
            ba.write(this.itemTypeId);
            ba.write(this.num);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
		{
            getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.itemTypeId);
            ba.read(ref this.num);
        }
    }
}
