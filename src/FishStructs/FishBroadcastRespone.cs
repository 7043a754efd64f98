/*
 * Carries a nick string with roomId, FishId and coin, encoded after the message header in that
 * order.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class FishBroadcastRespone : MsgHead
	{
		public string nick;

		public uint roomId;

		public uint FishId;

		public uint coin;

		public FishBroadcastRespone()
		{
		}

		/// <summary>
		/// Decodes straight from a received buffer by wrapping it in a ByteArray, so the fields are
		/// already set when construction finishes.
		/// </summary>
		public FishBroadcastRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.nick);
			ba.write(this.roomId);
			ba.write(this.FishId);
			ba.write(this.coin);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.nick);
			ba.read(ref this.roomId);
			ba.read(ref this.FishId);
			ba.read(ref this.coin);
		}
	}
}
