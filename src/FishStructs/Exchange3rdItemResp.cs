/*
 * Carries result, coin, ret_code and a ret_msg string after the message header, packing and
 * unpacking them in that one fixed order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class Exchange3rdItemResp : MsgHead
	{
		public int result;

		public uint coin;

		public int ret_code;

		public string ret_msg;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.result);
			ba.write(this.coin);
			ba.write(this.ret_code);
			ba.write(this.ret_msg);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			// Reads mirror the writes; a field added to only one side misaligns every later value.
			ba.read(ref this.result);
			ba.read(ref this.coin);
			ba.read(ref this.ret_code);
			ba.read(ref this.ret_msg);
		}
	}
}
