/*
 * Encodes a list of title entries as a uint count followed by each entry's lottery_id, is_default
 * and title. It decodes them after the header in that same order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoQueryTreasureChestTitleRespone : MsgHead
	{
		public List<TreasureChestTitleInfo> title_list = new List<TreasureChestTitleInfo>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			uint g = (uint)title_list.Count;
			ba.write(g);
			foreach (TreasureChestTitleInfo current in title_list)
			{
				ba.write(current.lottery_id);
				ba.write(current.is_default);
				ba.write(current.title);
			}
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			uint a = 0u;
			ba.read(ref a);
			// A count of 0 leaves title_list unchanged. Decoded entries are added to whatever
			// title_list already holds rather than replacing it.
			for (uint b = 0u; b < a; b++)
			{
				TreasureChestTitleInfo model = new TreasureChestTitleInfo();
				ba.read(ref model.lottery_id);
				ba.read(ref model.is_default);
				ba.read(ref model.title);
				title_list.Add(model);
			}
		}
	}
}
