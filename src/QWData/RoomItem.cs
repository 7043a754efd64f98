/*
 * Holds one room's listing data, including the gold limits for entry and for the higher tier, and
 * can reset its identifying fields.
 */
using UnityEngine;

namespace QWData
{
    public class RoomItem
    {
        public uint id;
        public string name;
        public uint onlineCount;
        public NORMAL_ROOMLEVEL level;
        public RoomType type;
        public string gunlist;
        public long minGoldLimit; //进入房间所需最低金币
        public long maxGoldLimit; // 最大金币数
        public long higherRoomGold; // 高倍区所需金币下限

        /// <summary>
        /// Resets id, name, online count, level and type only; gunlist and the three gold limits
        /// keep their values.
        /// </summary>
        public void clear()
        {
            id = 0;
            name = string.Empty;
            onlineCount = 0;
            level = NORMAL_ROOMLEVEL.Unknow;
            type = RoomType.Unknown;
        }

        public bool showTable()
        {
            return false;
        }
    }
}
