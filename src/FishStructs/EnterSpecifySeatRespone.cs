/*
 * Serializes a reply holding one int result, written between the shared header and tail and read
 * back right after the header.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class EnterSpecifySeatRespone : MsgHead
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
