/*
 * Keeps the users seated at one room table. A RoomTable stores at most one RoomTableUser per
 * UserSeat in a private dictionary. addUser fills it, getUser reads it, and compFunc orders tables
 * by index for sorting.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace QWData
{
	/// <summary> 房间用户数据 </summary>
	public class RoomTableUser
    {
		/// <summary> 用户名称 </summary>
		public string name;

		/// <summary> 元宝数量 </summary>
		public uint coinCount;

		public RoomTableUser(string name, uint coinCount)
		{
			this.name = name;
			this.coinCount = coinCount;
		}
    }

	/// <summary> 房间台子数据 </summary>
	public class RoomTable
    {
		public int index;
		public int num;

		private Dictionary<UserSeat, RoomTableUser> _userList = new Dictionary<UserSeat, RoomTableUser>();

		/// <summary> 添加房间用户 </summary>
		/// <param name="seat">用户座位</param>
		/// <param name="user">用户</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addUser(UserSeat seat, RoomTableUser user)
        {
			// A null user is ignored, so passing null never clears or overwrites a seat that is
			// already taken.
			if(user == null)
            {
				return;
            }

			// Indexer assignment replaces any user already at this seat instead of throwing as
			// Dictionary.Add would.
			_userList[seat] = user;
		}

		/// <summary> 获取座位上的玩家信息 </summary>
		/// <param name="seat">座位</param>
		/// <returns>玩家信息</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RoomTableUser getUser(UserSeat seat)
		{
			// An empty seat yields null rather than a KeyNotFoundException, so callers must check
			// the result.
			if(_userList.ContainsKey(seat))
			{
				return _userList[seat];
			}
			return null;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int compFunc(RoomTable a, RoomTable b)
        {
            // Sorts ascending by index alone and ignores num: for indexes 3 and 5 this returns -1,
            // so table 3 comes first.
            if (a.index > b.index)
            {
                return 1;
            }
            else if (a.index < b.index)
            {
                return -1;
            }
            return 0;
        }
    }
}
