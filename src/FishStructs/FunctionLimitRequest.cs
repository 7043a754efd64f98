/*
 * Serializes a request with uin, source, a channel string and version after the message header;
 * the string sits between numeric fields, so all four must be read back in exactly the written
 * order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class FunctionLimitRequest : MsgHead
	{
		public uint uin;

		public uint source;

		public string channel;

		public uint version;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.source);
			ba.write(this.channel);
			ba.write(this.version);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.source);
			ba.read(ref this.channel);
			ba.read(ref this.version);
		}
	}
}
