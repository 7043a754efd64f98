/*
 * Wraps a single reward id in the base-class header and tail; getData reads it back in the same
 * place.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ArenaRewardRespone : MsgHead
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(reward_id);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref reward_id);
		}

		public uint reward_id;
	}
}
