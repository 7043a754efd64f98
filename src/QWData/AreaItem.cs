/*
 * Plain data holder for one area's id, type, name, note and owning game, with type defaulting to
 * UNKNOWN.
 */
using QWLib;
using static QWLib.Utility;
using UnityEngine;

namespace QWData
{
    public class AreaItem
    {
        public uint areaId = 0;
        public AreaType type = AreaType.UNKNOWN; //区域类型，为0则该实体类无效
        public string areaName = null;
        public string note = null;
        public uint gameId;
        public string gameName;
    }
}
