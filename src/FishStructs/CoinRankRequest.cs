/*
 * Packs only a player uin between the base-class header and tail, and getData reads it back.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class CoinRankRequest : MsgHead
	{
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

		public uint uin;
	}
}
