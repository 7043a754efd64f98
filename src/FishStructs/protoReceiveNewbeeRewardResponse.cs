/*
 * Response carrying one result, declared uint here, so it is written and read through the uint
 * overloads of ByteArray.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoReceiveNewbeeRewardResponse : MsgHead
	{
		public uint result;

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
