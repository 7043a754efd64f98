/*
 * Keeps the client's room cache, keyed by room id, and an ordered area list. AddRoom fills the
 * cache from server RoomListData, the lookups by id, by type and by normal-room level all read
 * from that cache, and Clear empties both collections.
 */
using System.Collections.Generic;
using System.Linq;
using static QWLib.Utility;

namespace QWData
{
    public class DataRoomList : DataModule<DataRoomList>
    {
        public override void Clear()
        {
            _areaList.Clear();
            _roomList.Clear();
        }

        /// <summary>
        /// A room already in the cache keeps the fields from its first entry, and only onlineCount
        /// is refreshed. A later entry with a new room_name or mincoin leaves the stored values
        /// unchanged.
        /// </summary>
        public void AddRoom(FishStructs.RoomListData item)
        {
            RoomItem roomItem;
            if (_roomList.ContainsKey(item.room_id))
            {
                roomItem = _roomList[item.room_id];
            }
            else
            {
                roomItem = new RoomItem();
                roomItem.type = EnumTool.GetEnumValue(item.room_flag, RoomType.Unknown);
                roomItem.id = item.room_id;
                roomItem.name = item.room_name;
                roomItem.gunlist = item.gunlist;
                roomItem.minGoldLimit = item.mincoin;
                roomItem.maxGoldLimit = item.maxchage_count;
                roomItem.higherRoomGold = item.chage_count;
                _roomList[roomItem.id] = roomItem;
                // Setting the level after storing the item still takes effect, because the
                // dictionary holds this same object. Three fixed ids map to LOW, MIDDLE and HIGH,
                // and every other id gets Unknow.
                if (item.room_id == 16781313U)
                {
                    roomItem.level = NORMAL_ROOMLEVEL.LOW;
                }
                else if (item.room_id == 16781314U)
                {
                    roomItem.level = NORMAL_ROOMLEVEL.MIDDLE;
                }
                else if (item.room_id == 16781315U)
                {
                    roomItem.level = NORMAL_ROOMLEVEL.HIGH;
                }
                else
                {
                    roomItem.level = NORMAL_ROOMLEVEL.Unknow;
                }
            }
            roomItem.onlineCount = item.online_numbers;
        }

        /// <summary>
        /// Returns the first Normal-type room whose level matches, or null when no room matches.
        /// </summary>
        public RoomItem GetNormalItem(NORMAL_ROOMLEVEL level)
        {
            RoomItem[] roomList = getRoomList(RoomType.Normal);
            if (roomList == null)
            {
                return null;
            }
            RoomItem[] array = roomList;
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].level == level)
                {
                    return array[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a new array on each call. The default, RoomType.Unknown, applies no filter and
        /// returns every cached room.
        /// </summary>
        public RoomItem[] getRoomList(RoomType type = RoomType.Unknown)
        {
            RoomItem[] dic = _roomList.Values.ToArray<RoomItem>();
            if (type == RoomType.Unknown)
            {
                return dic;
            }
            List<RoomItem> list = new List<RoomItem>();
            for (int i = 0; i < dic.Length; i++)
            {
                if (dic[i].type == type)
                {
                    list.Add(dic[i]);
                }
            }
            return list.ToArray();
        }

        public RoomItem getRoomInfo(uint id)
        {
            if (_roomList.ContainsKey(id))
            {
                return _roomList[id];
            }
            return null;
        }

        public void AddAreaItem(AreaItem area)
        {
            _areaList.Add(area);
        }

        /// <summary>
        /// Scans the list and returns the first area of that type. AddAreaItem accepts duplicates,
        /// so any later area of the same type is never returned here.
        /// </summary>
        public AreaItem GetAreaItem(AreaType type)
        {
            int count = _areaList.Count;
            for (int i = 0; i < count; i++)
            {
                if (_areaList[i].type == type)
                {
                    return _areaList[i];
                }
            }
            return null;
        }

        public override void OnLogout()
        {
            base.OnLogout();
            _areaList.Clear();
        }

        private Dictionary<uint, RoomItem> _roomList = new Dictionary<uint, RoomItem>();

        private List<AreaItem> _areaList = new List<AreaItem>();
    }
}
