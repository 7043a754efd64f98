/*
 * Builds and parses the torpedo-item use request. packData writes the header, uin, itemTypeId,
 * num, a count-prefixed list of fish instance ids and the tail. getData reads the same fields back
 * in the same order after the header.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUseTorpedoItemRequest : MsgHead
	{
		public protoUseTorpedoItemRequest()
		{
			// Stamps the message type at construction, so packHeader can emit it without the
			// caller setting it.
			protocol_id = (uint)MsgType.USE_TORPEDO_ITEM_REQUEST;
		}

		public uint uin;
		public uint itemTypeId;
		public uint num;
		public List<uint > vecFishInsId = new List<uint>();

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			ba.write(itemTypeId);
			ba.write(num);
			// The count goes ahead of the ids so the reader knows how many follow. For example,
			// ids {7, 9} write 2, 7, 9.
			uint count_vecFishInsId=(uint)vecFishInsId.Count;
			ba.write(count_vecFishInsId);
			foreach(uint v in vecFishInsId)
			{
				ba.write(v);
			}
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			uint count_vecFishInsId=0;
			uint i_vecFishInsId=0;
			uint temp_vecFishInsId=0;
			getHeader(ba);
			ba.read(out uin);
			ba.read(out itemTypeId);
			ba.read(out num);
			ba.read(out count_vecFishInsId);
			for(i_vecFishInsId=0;i_vecFishInsId<count_vecFishInsId;i_vecFishInsId++)
			{
				ba.read(out temp_vecFishInsId);
				// Appends to the existing list, so a second getData call on the same object keeps
				// the earlier ids in front.
				vecFishInsId.Add(temp_vecFishInsId);
			}
		}
	}
}
