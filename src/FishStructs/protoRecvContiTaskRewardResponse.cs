/*
 * Response carrying a signed result and then a rewardId, packed in that order after the header.
 * getData reads both back in the same sequence.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoRecvContiTaskRewardResponse : MsgHead
	{
		public int result;

		public uint rewardId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			ba.write(rewardId);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref rewardId);
		}
	}
}
