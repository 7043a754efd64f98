/*
 * Carries one int result after the message header; packData wraps it with header and tail, and
 * getData reads the header then the result.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class FindPasswdVerifyCodeNewRespone : MsgHead
	{
		public int result;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.result);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.result);
		}
	}
}
