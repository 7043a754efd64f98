/*
 * Wraps a single short id in the base-class header and tail; getData reads it back in the same
 * place.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ChangeGunRespone : MsgHead
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(id);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref id);
		}

		public short id;
	}
}
