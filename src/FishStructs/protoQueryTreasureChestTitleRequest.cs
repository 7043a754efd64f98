/*
 * Carries a single uin after the header. getData reads it back from the same position where
 * packData writes it.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoQueryTreasureChestTitleRequest : MsgHead
	{
		public uint uin;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
}
