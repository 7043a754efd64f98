/*
 * Mirrors the buy-item request layout, uin then item type id, so both messages share one field
 * order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class BuyItemRespone : MsgHead
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(item_typeid);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref item_typeid);
		}

		public uint uin;

		public uint item_typeid;
	}
}
