/*
 * Packs and unpacks one message: after the header come five fixed uint fields, then two
 * length-prefixed lists, the second holding costType and cost pairs. getData reads fields in
 * exactly the order packData writes them, so both methods must change together.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoQueryTreasureChestInfoResponse : MsgHead
	{
		public uint lottery_id;

		public uint leftTimes;

		public uint limitVipMin;

		public uint limitLevelMin;

		public uint limitTotalRechargeMin;

		public List<uint> vecRewardInfo = new List<uint>();

		public List<TreasureChestCostInfo> constInfo = new List<TreasureChestCostInfo>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(lottery_id);
			ba.write(leftTimes);
			ba.write(limitVipMin);
			ba.write(limitLevelMin);
			ba.write(limitTotalRechargeMin);
			// Each list is written as its element count followed by the elements. An empty list
			// emits just a count of 0; three rewards emit 3 and then three values.
			uint a = (uint)vecRewardInfo.Count;
			ba.write(a);
			foreach (uint value in vecRewardInfo)
			{
				ba.write(value);
			}
			uint g = (uint)constInfo.Count;
			ba.write(g);
			foreach (TreasureChestCostInfo info in constInfo)
			{
				ba.write(info.costType);
				ba.write(info.cost);
			}
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref lottery_id);
			ba.read(ref leftTimes);
			ba.read(ref limitVipMin);
			ba.read(ref limitLevelMin);
			ba.read(ref limitTotalRechargeMin);
			uint a = 0u;
			ba.read(ref a);
			// Entries are appended, so calling getData again on the same instance keeps the
			// earlier ones.
			for (uint b = 0u; b < a; b++)
			{
				uint c = 0u;
				ba.read(ref c);
				vecRewardInfo.Add(c);
			}
			uint g = 0u;
			ba.read(ref g);
			for (uint i = 0u; i < g; i++)
			{
				TreasureChestCostInfo model = new TreasureChestCostInfo();
				ba.read(ref model.costType);
				ba.read(ref model.cost);
				constInfo.Add(model);
			}
		}
	}
}
