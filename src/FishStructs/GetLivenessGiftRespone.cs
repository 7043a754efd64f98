/*
 * Carries a result and a reward_id after the message header; unlike the int result of the other
 * replies here, this result is a uint.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class GetLivenessGiftRespone : MsgHead
	{
		public uint result;

		public uint reward_id;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.result);
			ba.write(this.reward_id);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.result);
			ba.read(ref this.reward_id);
		}
	}
}
