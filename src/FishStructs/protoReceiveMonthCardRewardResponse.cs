/*
 * Response carrying one signed result field. It is written between header and tail and read back
 * right after the header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoReceiveMonthCardRewardResponse : MsgHead
	{
		public int result;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(result);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}
}
