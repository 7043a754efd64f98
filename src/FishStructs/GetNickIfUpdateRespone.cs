/*
 * Carries a single uint number after the message header; the byte[] constructor decodes a received
 * buffer at once, while the empty one leaves number zero for packing.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class GetNickIfUpdateRespone : MsgHead
	{
		public uint number;

		public GetNickIfUpdateRespone()
		{
		}

		public GetNickIfUpdateRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.number);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.number);
		}
	}
}
