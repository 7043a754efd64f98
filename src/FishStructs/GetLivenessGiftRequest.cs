/*
 * Serializes a request with uin and task_id as two uints after the message header, read back in
 * that same order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class GetLivenessGiftRequest : MsgHead
	{
		public uint uin;

		public uint task_id;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.task_id);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.task_id);
		}
	}
}
