/*
 * Request carrying a single uin. packData places it between header and tail, and getData reads it
 * right after the header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoRecvContiTaskRewardRequest : MsgHead
	{
		public uint uin;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
}
