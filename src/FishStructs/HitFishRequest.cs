/*
 * Request whose constructor stamps HITFISHREQUEST. Its body mixes plain values with two
 * count-prefixed lists of FishData. packData writes uin, order, the fishdata list, fishtypedata,
 * the fishtypeid list, fishscreendata, fishbilldata and is_robot between header and tail, and
 * getData reads the same sequence.
 */
using System.Collections.Generic;

namespace FishStructs
{
	public class HitFishRequest : MsgHead
	{
		public HitFishRequest()
		{
			protocol_id = (uint)MsgType.HITFISHREQUEST;
		}

		public uint uin;

		public uint order;

		public List<FishData> fishdata = new List<FishData>();

		public uint fishtypedata;

		public List<FishData> fishtypeid = new List<FishData>();

		public uint fishscreendata;

		public uint fishbilldata;

		public int is_robot;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(order);
			// Each list goes out as its count followed by one fishid per entry. Only fishid is
			// sent, so other FishData members do not travel. Two entries with ids 5 and 9 give 2,
			// 5, 9.
			uint value = (uint)fishdata.Count;
			ba.write(value);
			foreach (FishData current in fishdata)
			{
				ba.write(current.fishid);
			}
			ba.write(fishtypedata);
			uint value2 = (uint)fishtypeid.Count;
			ba.write(value2);
			foreach (FishData current2 in fishtypeid)
			{
				ba.write(current2.fishid);
			}
			ba.write(fishscreendata);
			ba.write(fishbilldata);
			ba.write(is_robot);
			packTail(ba);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref order);
			uint count = 0u;
			ba.read(ref count);
			// Entries are appended to the existing list, so decoding into an instance that already
			// holds fish adds to it rather than replacing it.
			for (uint i = 0u; i < count; i++)
			{
				FishData fishData = new FishData();
				ba.read(ref fishData.fishid);
				fishdata.Add(fishData);
			}
			ba.read(ref fishtypedata);
			uint count2 = 0u;
			ba.read(ref count2);
			for (uint j = 0u; j < count2; j++)
			{
				FishData fishData2 = new FishData();
				ba.read(ref fishData2.fishid);
				fishtypeid.Add(fishData2);
			}
			ba.read(ref fishscreendata);
			ba.read(ref fishbilldata);
			ba.read(ref is_robot);
		}
	}
}
