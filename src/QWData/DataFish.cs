/*
 * Holds one fish's data within a shoal formation. Its id is packed from shoal, formation and index
 * in the constructor. setTypeid loads the fish's dictionary config and, if an extended config
 * exists, its angle. status, delay, speed, duration and startPercent are set from outside as the
 * fish moves. Until setTypeid runs, config stays null and angle stays 0.
 */
namespace QWData
{
    public class DataFish
    {
        private uint _id;
        private uint _typeid;
        private uint _pathid;
        private LanvoVex.tDictFish _config;
        private uint _shoalid;
        private uint _formationId;
        private uint _index;
        /// <summary>
        /// Comes from the extended config's Angle. If no extended entry exists for the type, it
        /// keeps its previous value.
        /// </summary>
        private int _angle;

        public enum MoveType
        {
            AlongPath = 0,
            CircularRotate = 1,
        }

        public enum STATUS
        {
            WAITING = 0,  // 待机
            MOVING,     //移动
            DEAD,       //死亡
            MOVEOUT,    //移动出去
        }

        public MoveType moveType { get;  set; }

        /// <summary>
        /// The values 1, 2 and 4 are distinct bits, so they can be combined in one flag value.
        /// </summary>
        public enum AngleType
        {
            RotationAngle = 1,      //旋转一定角度
            MirrorLeftRight = 2,    //左右对称
            MirrorUpDown = 4,       //上下对称
        }

        public uint sceneid { get; set; }
        public uint id { get { return _id; } }
        public uint typeid { get { return _typeid; } }
        public uint shoalid { get { return _shoalid; } }
        public uint formationId { get { return _formationId; } }
        public uint pathid { get { return _pathid; } }

        public float duration { get; set; }

        public LanvoVex.tDictFish config { get { return _config; } }

        public STATUS status { get; set; }
        public float delay { get; set; }
        public float speed { get; set; }
        public float startPercent { get; set; }
        public uint index { get { return _index; } }
        public int angle { get { return _angle; } }

        public DataFish(uint shoalid, uint formationId, uint index)
        {
            _shoalid = shoalid;
            _formationId = formationId;
            _index = index;
            // The id is fixed at construction and cannot change afterwards, unlike typeid and
            // pathid.
            _id = getFishid(shoalid, formationId, index);
        }

        public void setTypeid(uint type)
        {
            _typeid = type;

            _config = QWLib.ManagerBase<LanvoVex.DictManager, LanvoVex.IDictManager>.Instance.getConfigById<LanvoVex.tDictFish>(LanvoVex.tDictFish.ItemDefine.FishTypeID, type);

            // _typeid already equals type here, so both lookups use the same key.
            LanvoVex.tDictFishEx cfgEx = QWLib.ManagerBase<LanvoVex.DictManager, LanvoVex.IDictManager>.Instance.getConfigById<LanvoVex.tDictFishEx>(LanvoVex.tDictFishEx.ItemDefine.TypeID, _typeid);
            // When the fish has no extended entry, _angle is left as it was, so calling setTypeid
            // again can carry over the previous type's angle.
            if (!cfgEx.IsNullOrDestroyed())
            {
                _angle = cfgEx.Angle;
            }
        }

        public void setPathId(uint id)
        {
            _pathid = id;
        }


        static uint getFishid(uint shoalID, uint formationid, uint index)
        {
            // Index takes bits 0 to 7, formation bits 8 to 19 and shoal bits 20 to 31. For
            // example, shoal 3, formation 2 and index 5 give 3145728 + 512 + 5 = 3146245. An index
            // of 256 or more, or a formation of 4096 or more, overlaps the next field, and shoal
            // bits above 12 are shifted out.
            return (shoalID << 20) | (formationid << 8) | index;
        }

        public void setDead()
        {
            status = STATUS.DEAD;
        }

        public bool isDeaded()
        {
            return status == STATUS.DEAD;
        }
    }
}
