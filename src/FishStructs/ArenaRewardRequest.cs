/*
 * Packs and unpacks a player uin and a room id between the base-class header and tail, in the same
 * order in both directions.
 */
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class ArenaRewardRequest : MsgHead
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(room_id);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref room_id);
		}

		public uint uin;

		public uint room_id;
	}
}
