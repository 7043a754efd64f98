/*
 * Carries the torpedo-use broadcast: the user, item, gun and the fish it killed. packData and
 * getData walk the fields in one fixed order: header, three uints, then a count-prefixed list of
 * (fishid, score) pairs. Any field change must be made in both methods.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUseTorpedoItemSync : MsgHead
	{
		public uint uin;
		public uint itemTypeId;
		public uint gunId;
		public List<FishHitData > vecDeathFish = new List<FishHitData>();

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(itemTypeId);
			ba.write(gunId);
			// The list length is written before the pairs. Two dead fish produce 2 followed by
			// fishid, score, fishid, score.
			uint count_vecDeathFish=(uint)vecDeathFish.Count;
			ba.write(count_vecDeathFish);
			foreach(FishHitData v in vecDeathFish)
			{
				ba.write(v.fishid);
				ba.write(v.score);
			}
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			uint count_vecDeathFish=0;
			uint i_vecDeathFish=0;
			FishHitData temp_vecDeathFish;
			getHeader(ba);
			ba.read(out uin);
			ba.read(out itemTypeId);
			ba.read(out gunId);
			ba.read(out count_vecDeathFish);
			for(i_vecDeathFish=0;i_vecDeathFish<count_vecDeathFish;i_vecDeathFish++)
			{
				// Each element is filled field by field, fishid then score, mirroring the write
				// order in packData.
				temp_vecDeathFish=new FishHitData();
				ba.read(out temp_vecDeathFish.fishid);
				ba.read(out temp_vecDeathFish.score);
				// Adds to whatever vecDeathFish already holds, so reusing an instance accumulates
				// entries.
				vecDeathFish.Add(temp_vecDeathFish);
			}
		}
		public protoUseTorpedoItemSync()
		{
		}

		public protoUseTorpedoItemSync(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
