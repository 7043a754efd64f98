/*
 * Carries an int error code after the message header; the byte[] constructor decodes a received
 * buffer immediately, while the empty constructor leaves error_code zero for packing.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ErrorRespone : MsgHead
	{
		public int error_code;

		public ErrorRespone()
		{
		}

		public ErrorRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.error_code);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.error_code);
		}
	}
}
