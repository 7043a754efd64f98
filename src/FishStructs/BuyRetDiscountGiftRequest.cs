/*
 * Sends a player uin and a recharge id after the base-class header, in the order getData reads
 * them.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class BuyRetDiscountGiftRequest : MsgHead
	{
		/// <summary>
		/// The constructor sets protocol_id from MsgType, so a new instance already has its message
		/// type before packData runs.
		/// </summary>
		public BuyRetDiscountGiftRequest()
		{
			protocol_id = (uint)MsgType.BUY_RET_DISCOUNT_GIFT_REQUEST;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(recharge_id);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref recharge_id);
		}

		public uint uin;

		public uint recharge_id;
	}
}
