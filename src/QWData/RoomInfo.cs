/*
 * Keeps the state of the current room: its id and the room type derived from it, the occupants
 * keyed by seat, each player's gun skin keyed by uin, and the local player's list of guns sorted
 * by level. Setting roomId looks up the type, first in the room list data module and then in the
 * room config table. The gun list is built lazily: the first gun lookup that finds it empty calls
 * initGunList, which reads gun ids, resolves each in the gun config and sorts them. Clear empties
 * all collections, so the next gun lookup rebuilds the list for whichever room is set by then.
 */
using QWData;
using LanvoVex;
using QWLib;
using static QWLib.Utility;
using System;
using System.Collections.Generic;

namespace QWData
{
    public class RoomInfo : IRoomInfo
    {
        public const uint primaryRoomId = 16781313;//初级场
        public const uint middleRoomId = 16781314;//中级场
        public const uint seniorRoomId = 16781315;//高级场
        public const uint godOfWealthRoomId = 16781316;//财神场
        public const uint pirateShipRoomId = 16781317;//海盗船
        /// <summary>
        /// 最大用户人数
        /// </summary>
        public uint maxUserCount;
        /// <summary>
        /// 房间id
        /// </summary>
        private uint _roomId;
        public uint roomId
        {
            get { return _roomId; }
            // Assigning 0 only stores the id and leaves _roomType as it was. A nonzero id takes
            // its type from the room list entry when one exists; otherwise the config row's
            // ROOM_FLAG is converted, with RoomType.Unknown as the default.
            set
            {
                _roomId = value;
                if (_roomId != 0)
                {
                    RoomItem item = DataModule<DataRoomList>.Instance.getRoomInfo(_roomId);
                    if (!Extension.IsNullOrDestroyed(item))
                    {
                        _roomType = item.type;
                    }
                    else
                    {
                        tdictroom dictRoom = DictManager.Instance.getConfigById<tdictroom>(tdictroom.ItemDefine.ROOM_ID, _roomId);
                        if (!Extension.IsNullOrDestroyed(dictRoom))
                            _roomType = EnumTool.GetEnumValue(dictRoom.ROOM_FLAG, RoomType.Unknown);
                        // This warning is logged whenever the room list has no entry, even when
                        // the config row supplied the type.
                        QWDebug.Warn("DataRoomList Not found RoomItem");
                    }
                }
            }
        }
        /// <summary>
        /// 房间类型
        /// </summary>
        private int _type;
        /// <summary>
        /// 是否是房卡房间
        /// </summary>
        public bool isMatch
        {
            get
            {
                return _roomType == RoomType.Match;
            }
        }
        /// <summary>
        /// 房间类型
        /// </summary>
        private RoomType _roomType;
        public RoomType roomType
        {
            get
            {
                return _roomType;
            }
        }
        /// <summary>
        /// 人员列表(RoomUser)
        /// </summary>
        private Dictionary<UserSeat, RoomUser> _userList = new Dictionary<UserSeat, RoomUser>();
        /// <summary>
        /// 玩家炮皮肤<uin,equipid>
        /// </summary>
        private Dictionary<uint, SeatGunSkinType> _userItemInfoList = new Dictionary<uint, SeatGunSkinType>();

        /// <summary>
        /// 玩家自己可购买的炮台列表
        /// </summary>
        private List<tDictGun> _selfGunList = new List<tDictGun>();

        /// <summary>
        /// 是否展示随机抽奖
        /// </summary>
        private bool _showLottery;
        public bool showLottery { get { return _showLottery; } }

        /// <summary>
        /// 清除房间信息
        /// </summary>
        public void Clear()
        {
            // _roomType is reset here because the roomId = 0 assignment below does not touch it.
            _roomType = RoomType.Unknown;
            roomId = 0;
            _type = -1;
            _userList.Clear();
            _selfGunList.Clear();
            _userItemInfoList.Clear();
        }

		/// <summary>
		/// 添加玩家时皮肤
		/// </summary>
		/// <param name="uin"></param>
		/// <param name="type"></param>
		public void AddUserEquip(uint uin, SeatGunSkinType type)
		{
			// The indexer overwrites, so adding a uin twice keeps only the latest skin.
			_userItemInfoList[uin] = type;
		}
		/// <summary>
		/// 获取玩家时皮肤
		/// </summary>
		/// <param name="uin"></param>
		public SeatGunSkinType GetUserEquip(uint uin)
		{
			// A uin with no recorded skin yields SeatGunSkinType.None.
			if (_userItemInfoList.ContainsKey(uin))
			{
				return _userItemInfoList[uin];
			}
			return SeatGunSkinType.None;
		}
        /// <summary>
        /// 新增房间人员
        /// </summary>
        /// <param name="user"></param>
        public void addUser(RoomUser user)
        {
            if (user == null)
                return;

            // A user without a seat is ignored, since users are stored by seat.
            if (user.seat == UserSeat.None)
                return;

            // isLeft is reset so that a user object that left earlier counts as present again; an
            // occupant already in the seat is replaced.
            user.isLeft = false;
            _userList[user.seat] = user;
        }
        /// <summary>
        /// 离开房间
        /// </summary>
        /// <param name="uin"></param>
        public void userLeave(uint uin)
        {
            // An unknown uin does nothing; otherwise the user is flagged as left and their seat is
            // freed.
            IRoomUser user = getUserByUin(uin);
            if (!Extension.IsNullOrDestroyed(user))
            {
                user.isLeft = true;
                _userList.Remove(user.seat);
            }
        }
        /// <summary>
        /// 根据玩家uin获取房间人员信息
        /// </summary>
        /// <param name="uin"></param>
        /// <returns></returns>
        public IRoomUser getUserByUin(uint uin)
        {
            // Only seats whose enum values lie from leftTop to leftBottom inclusive are searched,
            // and the first match is returned.
            for (UserSeat index = UserSeat.leftTop; index <= UserSeat.leftBottom; ++index)
            {
                if (!_userList.ContainsKey(index))
                {
                    continue;
                }

                if (_userList[index].uin == uin)
                {
                    return _userList[index];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据座位号获取玩家信息
        /// </summary>
        /// <param name="seatid"></param>
        /// <returns></returns>
        public IRoomUser getUserBySeat(UserSeat seatid)
        {
            if (!_userList.ContainsKey(seatid))
                return null;
            return _userList[seatid];
        }

        /// <summary>
        /// 获取自己
        /// </summary>
        /// <returns></returns>
        public IRoomUser getSelf()
        {
            // Returns null when the logged-in uin from DataUser holds no seat in this room.
            return getUserByUin(DataModule<DataUser>.Instance.uin);
        }

        /// <summary>
        /// 初始化自己可购买的炮台列表
        /// </summary>
        private void initGunList()
        {
            string gunlist = string.Empty;
            // The room list's gunlist is read only while the room type is still Unknown; in every
            // other case the config table's GUN_LIST is used.
            if (_roomType == RoomType.Unknown)
            {
                RoomItem item = DataModule<DataRoomList>.Instance.getRoomInfo(_roomId);
                if (!Extension.IsNullOrDestroyed(item) && !Extension.IsNullOrEmpty(item.gunlist))
                {
                    gunlist = item.gunlist;
                }
            }

            _selfGunList.Clear();
            List<int> gunIdList = null;
            if (!Extension.IsNullOrEmpty(gunlist))
            {
                gunIdList = new List<int>();
                // The ids are separated by ';' and each piece must be a valid integer, or
                // int.Parse throws.
                string[] gunidList = gunlist.Split(';');
                for (int i = 0; i < gunidList.Length; ++i)
                {
                    string gunid = gunidList[i];
                    gunIdList.Add(int.Parse(gunid));
                }
            }
            else
            {
                tdictroom dictRoom = DictManager.Instance.getConfigById<tdictroom>(tdictroom.ItemDefine.ROOM_ID, _roomId);
                if (dictRoom == null)
                {
                    // With no config row, the list stays empty, so the next gun lookup calls this
                    // method again.
                    return;
                }
                gunIdList = dictRoom.parseIntList(dictRoom.GUN_LIST, ';');
            }
            if (gunIdList == null)
            {
                return;
            }
            if (gunIdList.Count == 0)
            {
                return;
            }

            // Ids with no gun config are skipped. The loop order does not matter, because the list
            // is sorted afterwards.
            for (int index = gunIdList.Count - 1; index >= 0; index--)
            {
                tDictGun gun = DictManager.Instance.getConfigById<tDictGun>(tDictGun.ItemDefine.Gun_ID, (uint)gunIdList[index]);
                if (gun == null)
                    continue;

                _selfGunList.Add(gun);
            }

            _selfGunList.Sort(CompareGunFunc);
        }

        /// <summary>
        /// Orders guns by ascending Gun_level; for example, levels 3 and 5 give -1. Guns of equal
        /// level compare as 0, so their order after the sort is not fixed.
        /// </summary>
        private static int CompareGunFunc(object k1, object k2)
        {
            if (((tDictGun)k1).Gun_level == ((tDictGun)k2).Gun_level)
            {
                return 0;
            }
            else if (((tDictGun)k1).Gun_level > ((tDictGun)k2).Gun_level)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// 获取自己当前炮台的下一个炮台,如果见到最大炮台则返回null
        /// </summary>
        /// <returns></returns>
        public tDictGun getSelfNextGun(tDictGun gun)
        {
            // gun must be an element of the list as List.Contains compares it, or null is
            // returned.
            if (_selfGunList.Count == 0)
                initGunList();
            if (!_selfGunList.Contains(gun))
                return null;

            int selfGunIndex = _selfGunList.IndexOf(gun);
            // The highest gun has no next gun.
            if (selfGunIndex == _selfGunList.Count - 1)
                return null;

            return _selfGunList[selfGunIndex + 1];
        }

        /// <summary>
        /// 获取自己当前炮台的上一个炮台,如果见到最小炮台则返回null
        /// </summary>
        /// <returns></returns>
        public tDictGun getSelfPreGun(tDictGun gun)
        {
            if (_selfGunList.Count == 0)
                initGunList();
            if (!_selfGunList.Contains(gun))
                return null;
            int selfGunIndex = _selfGunList.IndexOf(gun);
            // The lowest gun has no previous gun.
            if (selfGunIndex == 0)
                return null;

            return _selfGunList[selfGunIndex - 1];
        }

        /// <summary>
        /// 获取自己可购买的最低炮台, api里没初始化炮台列表时反回null
        /// </summary>
        public tDictGun getSelfMinGun()
        {
            // The call that builds the list still returns null, so the caller only gets a gun on a
            // later call.
            if (_selfGunList.Count == 0)
            {
                initGunList();
                return null;
            }
            return _selfGunList[0];
        }

        /// <summary>
        /// 获取自己可购买的最高炮台, api里没初始化炮台列表时反回null
        /// </summary>
        /// <returns></returns>
        public tDictGun getSelfMaxGun()
        {
            // As in getSelfMinGun, the call that builds the list returns null.
            if (_selfGunList.Count == 0)
            {
                initGunList();
                return null;
            }
            return _selfGunList[_selfGunList.Count - 1];
        }

        /// <summary>
        /// 获取指定等级最接近的炮台
        /// </summary>
        /// <param name="theGunLevel">炮台等级</param>
        /// <returns></returns>
        public tDictGun getSelfLimitMaxGun(int theGunLevel)
        {
            tDictGun selectGun = null;
            int tempTime = 0;
            if (_selfGunList.Count == 0)
            {
                initGunList();
                return null;
            }

            // Walks the ascending list and keeps the last gun whose level is at most theGunLevel.
            // If every gun is above it, the lowest gun is returned. For example, with levels 1, 5
            // and 10, a theGunLevel of 7 gives the level-5 gun, and a theGunLevel of 0 gives the
            // level-1 gun.
            selectGun = _selfGunList[0];
            while (tempTime < _selfGunList.Count)
            {
                tDictGun gun = _selfGunList[tempTime];
                if (gun.Gun_level > theGunLevel)
                {
                    break;
                }

                selectGun = gun;
                tempTime++;
            }
            return selectGun;
        }

        /// <summary>
        /// 获取某些炮台等级以上的炮台
        /// </summary>
        /// <param name="theGunLevel">炮台等级</param>
        /// <returns></returns>
        public List<tDictGun> getSelfLimitGun(int theGunLevel)
        {
            if (_selfGunList.Count == 0)
            {
                initGunList();
                return null;
            }

            List<tDictGun> resultGunList = new List<tDictGun>();
            // The comparison is strict: with levels 1, 5 and 10 and a theGunLevel of 5, only the
            // level-10 gun is returned. The result is an empty list when no gun qualifies, and
            // null on the call that builds the list.
            resultGunList = _selfGunList.FindAll(x => x.Gun_level > theGunLevel);

            return resultGunList;
        }
    }
}
