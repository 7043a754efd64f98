/*
 * Encodes a variable-length activity list as a count followed by type, type_id, title and priority
 * for each entry. getData reads the count first, then rebuilds that many entries.
 */
using System.Collections.Generic;

namespace FishStructs
{
	public class ActivityListRespone : MsgHead
	{
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			// The count prefix lets the reader know how many four-field entries follow, so an
			// empty list writes just a zero.
			uint num = (uint)this.acti_list.Count;
			ba.write(num);
			foreach (ActivityList activityList in this.acti_list)
			{
				ba.write(activityList.type);
				ba.write(activityList.type_id);
				ba.write(activityList.title);
				ba.write(activityList.priority);
			}
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			uint num = 0u;
			ba.read(ref num);
			int num2 = 0;
			// The loop widens both sides to long, so a count up to uint's maximum compares
			// correctly against the int counter. For example, a count of 2 reads exactly two
			// entries. Entries are appended to acti_list without clearing it first.
			while ((long)num2 < (long)((ulong)num))
			{
				ActivityList activityList = new ActivityList();
				ba.read(ref activityList.type);
				ba.read(ref activityList.type_id);
				ba.read(ref activityList.title);
				ba.read(ref activityList.priority);
				this.acti_list.Add(activityList);
				num2++;
			}
		}

		public List<ActivityList> acti_list = new List<ActivityList>();
	}
}
