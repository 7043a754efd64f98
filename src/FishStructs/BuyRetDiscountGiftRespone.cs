/*
 * Carries a recharge id and a count value after the base-class header, read back in the same
 * order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class BuyRetDiscountGiftRespone : MsgHead
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(recharge_id);
			ba.write(num);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref recharge_id);
			ba.read(ref num);
		}

		public uint recharge_id;

		public uint num;
	}
}
