/*
 * Broadcasts levels for several users. packData writes the header, a count and then (uin, level)
 * pairs. getData reads the count and rebuilds each LevelInfo in the same order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserLevelSync : MsgHead
	{
		public List<LevelInfo > vecUserLevel = new List<LevelInfo>();

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// With three users the body is 3 followed by three uin, level pairs.
			uint count_vecUserLevel=(uint)vecUserLevel.Count;
			ba.write(count_vecUserLevel);
			foreach(LevelInfo v in vecUserLevel)
			{
				ba.write(v.uin);
				ba.write(v.level);
			}
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			uint count_vecUserLevel=0;
			uint i_vecUserLevel=0;
			LevelInfo temp_vecUserLevel;
			getHeader(ba);
			// The count read here bounds the loop below. A value of 0 leaves the list unchanged.
			ba.read(out count_vecUserLevel);
			for(i_vecUserLevel=0;i_vecUserLevel<count_vecUserLevel;i_vecUserLevel++)
			{
				temp_vecUserLevel=new LevelInfo();
				ba.read(out temp_vecUserLevel.uin);
				ba.read(out temp_vecUserLevel.level);
				// Appends each parsed LevelInfo, keeping any entries already in vecUserLevel.
				vecUserLevel.Add(temp_vecUserLevel);
			}
		}
		public protoUserLevelSync()
		{
		}

		public protoUserLevelSync(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
