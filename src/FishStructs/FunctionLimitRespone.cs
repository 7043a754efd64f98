using System.Runtime.CompilerServices;

namespace FishStructs
{
	/// <summary>
	/// Holds a single int status.
	/// </summary>
	public class FunctionLimitRespone : MsgHead
	{
		public int status;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.status);
			this.packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.status);
		}
	}
}
