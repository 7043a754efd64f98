/*
 * Carries a list of user-group entries. packData writes the header, the entry count, then level,
 * group, key, reverse1 and reverse2 for each entry. getData reconstructs the list by reading the
 * count and then that many five-field records.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
	public class protoUserGroupResponse : MsgHead
	{
		public List<UserGroupInfo > userGroupList = new List<UserGroupInfo>();

		[MethodImpl(MethodImplOptions.NoInlining)]public override void packData(ByteArray ba)
		{
			packHeader(ba);
			// The count prefix tells the reader how many records follow. An empty list writes just
			// 0 and no records.
			uint count_userGroupList=(uint)userGroupList.Count;
			ba.write(count_userGroupList);
			foreach(UserGroupInfo v in userGroupList)
			{
				ba.write(v.level);
				ba.write(v.group);
				ba.write(v.key);
				ba.write(v.reverse1);
				ba.write(v.reverse2);
			}
			packTail(ba);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]public override void getData(ByteArray ba)
		{
			uint count_userGroupList=0;
			uint i_userGroupList=0;
			UserGroupInfo temp_userGroupList;
			getHeader(ba);
			ba.read(out count_userGroupList);
			for(i_userGroupList=0;i_userGroupList<count_userGroupList;i_userGroupList++)
			{
				// A new UserGroupInfo is created on every pass and its five fields are read in
				// packData's order.
				temp_userGroupList=new UserGroupInfo();
				ba.read(out temp_userGroupList.level);
				ba.read(out temp_userGroupList.group);
				ba.read(out temp_userGroupList.key);
				ba.read(out temp_userGroupList.reverse1);
				ba.read(out temp_userGroupList.reverse2);
				// Appends rather than replaces, so existing entries in userGroupList are kept
				// ahead of the parsed ones.
				userGroupList.Add(temp_userGroupList);
			}
		}
	}
}
