/*
 * Encodes and decodes a list of WearedItemInfo records as a uint count followed by each record's
 * five fields in a fixed order. getData reads fields back purely by position, so packData and
 * getData must keep that order identical. The byte[] constructor decodes a buffer at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserWearedItemsResponse : MsgHead
	{
		public List<WearedItemInfo> infoList = new List<WearedItemInfo>();
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// The count is written before the records so the reader knows how many to loop over,
			// and an empty list writes just a zero count.
			uint count_1 = (uint)infoList.Count;
			ba.write(count_1);
			foreach (WearedItemInfo wearedItemInfo in infoList)
			{
				ba.write(wearedItemInfo.itemTypeId);
				ba.write(wearedItemInfo.leftTime);
				ba.write(wearedItemInfo.status);
				ba.write(wearedItemInfo.reverse1);
				ba.write(wearedItemInfo.reverse2);
			}
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			// Items are appended to infoList.
			getHeader(ba);
			uint val_3 = 0u;
			ba.read(ref val_3);
			// With a count of 3, this loop runs three times and reads fifteen fields. A count of 0
			// adds nothing.
			for (uint i_4 = 0u; i_4 < val_3; i_4++)
			{
				WearedItemInfo wearedItemInfo = new WearedItemInfo();
				ba.read(ref wearedItemInfo.itemTypeId);
				ba.read(ref wearedItemInfo.leftTime);
				ba.read(ref wearedItemInfo.status);
				ba.read(ref wearedItemInfo.reverse1);
				ba.read(ref wearedItemInfo.reverse2);
				infoList.Add(wearedItemInfo);
			}
		}
		public protoUserWearedItemsResponse()
		{
		}

		public protoUserWearedItemsResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

	}
}
