/*
 * Keeps the id lists for three groups of items (guns, torpedoes and the game's own torpedo list)
 * and turns each into a list of backpack item models on first read, looking every id up in
 * DataBackpack. The id lists are filled from outside through their getters, so ids and backpack
 * data must be in place before a model list is first read. After that the model list is cached
 * until Clear, while an empty result is rebuilt on every read. Two fixed skill items are cached
 * the same way, and the equipped super barbette type is mapped to a seat gun skin.
 */
using System.Collections.Generic;
using FishStructs;

namespace QWData
{
    public class DataProps : DataModule<DataProps>
    {
        List<uint> _gunIdList = new List<uint>();
        /// <summary>
        /// 炮弹
        /// </summary>
        List<BackpackItemInfoModel> _gunList = new List<BackpackItemInfoModel>();
        List<uint> _torpedoIdList = new List<uint>();
        /// <summary>
        /// 鱼雷
        /// </summary>
        List<BackpackItemInfoModel> _torpedoList = new List<BackpackItemInfoModel>();
        List<uint> _gameTorpedoIdList = new List<uint>();
        /// <summary>
        /// 刷新玩法鱼雷列表
        /// </summary>
        List<BackpackItemInfoModel> _gameTorpedoList = new List<BackpackItemInfoModel>();
        BackpackItemInfoModel _skillLock;
        BackpackItemInfoModel _skillFrozen;
        List<ItemCompoundNeedInfo> _itemCompoundNeedInfoList = new List<ItemCompoundNeedInfo>();

        /// <summary>
        /// Returns the live list, so callers append to it directly; GunList does not see ids added
        /// after it has built a non-empty list.
        /// </summary>
        public List<uint> GunIdList { get { return _gunIdList; } }

        public List<BackpackItemInfoModel> GunList
        {
            get
            {
                // The list is rebuilt only while empty, so once it has one model it stays fixed
                // until Clear, even if GunIdList grows.
                if (_gunList.Count == 0)
                {
                    for (int i = 0; i < _gunIdList.Count; i++)
                    {
                        BackpackItemInfoModel model = DataBackpack.Instance.GetBackpackItemInfoModelByItemId(_gunIdList[i]);
                        // Ids whose lookup IsNullOrDestroyed reports as missing are skipped, so
                        // this list can be shorter than GunIdList: ids [1, 2, 3] with no model for
                        // 2 give two models.
                        if (!model.IsNullOrDestroyed())
                            _gunList.Add(model);
                    }
                }
                return _gunList;
            }
        }

        public List<uint> TorpedoIdList { get { return _torpedoIdList;} }

        public List<BackpackItemInfoModel> TorpedoList
        {
            get
            {
                // Same lazy rule as GunList: built once from TorpedoIdList when empty, then reused
                // until Clear.
                if (_torpedoList.Count == 0)
                {
                    for (int i = 0; i < _torpedoIdList.Count; i++)
                    {
                        BackpackItemInfoModel model =
                            DataBackpack.Instance.GetBackpackItemInfoModelByItemId(_torpedoIdList[i]);
                        if (!model.IsNullOrDestroyed())
                            _torpedoList.Add(model);
                    }
                }
                return _torpedoList;
            }
        }

        public List<uint> GameTorpedoIdList { get { return _gameTorpedoIdList; } }

        /// <summary>
        /// 玩法鱼雷列表
        /// </summary>
        public List<BackpackItemInfoModel> GameTorpedoList
        {
            get
            {
                // Same lazy rule as GunList, built from GameTorpedoIdList.
                if (_gameTorpedoList.Count == 0)
                {
                    for (int i = 0; i < _gameTorpedoIdList.Count; i++)
                    {
                        BackpackItemInfoModel model =
                            DataBackpack.Instance.GetBackpackItemInfoModelByItemId(_gameTorpedoIdList[i]);
                        if (!model.IsNullOrDestroyed())
                            _gameTorpedoList.Add(model);
                    }
                }
                return _gameTorpedoList;
            }
        }

        public BackpackItemInfoModel SkillLock
        {
            get
            {
                // The lookup is cached only once it returns non-null; a null result is looked up
                // again on the next read.
                if (_skillLock == null)
                {
                    _skillLock = DataBackpack.Instance.GetBackpackItemInfoModelByItemId(8000001u);
                }
                return _skillLock;
            }
        }

        public BackpackItemInfoModel SkillFrozen
        {
            get
            {
                // Cached like SkillLock, with its own fixed item id.
                if (_skillFrozen == null)
                {
                    _skillFrozen = DataBackpack.Instance.GetBackpackItemInfoModelByItemId(8000002u);
                }
                return _skillFrozen;
            }
        }

        public List<ItemCompoundNeedInfo> ItemCompoundNeedInfoList { get { return _itemCompoundNeedInfoList; } }
        public string GiveTorpedoDetailContent { get; set; }
        public string ScoreDetailContent { get; set; }

        /// <summary>
        /// 玩家自己装备的超级炮台
        /// </summary>
        public PropsType EquipBarbetteType { get; set; }

        /// <summary>
        /// Empties the id lists, the cached model lists and the compound info, and drops both skill
        /// caches, so the next reads rebuild everything from DataBackpack. EquipBarbetteType goes
        /// back to TYPE_UNKNOWN.
        /// </summary>
        public override void Clear()
        {
            _itemCompoundNeedInfoList.Clear();
            _skillFrozen = null;
            base.Clear();
            _gunIdList.Clear();
            _torpedoList.Clear();
            _gunList.Clear();
            _gameTorpedoList.Clear();
            _torpedoIdList.Clear();
            _skillLock = null;
            _gameTorpedoIdList.Clear();
            EquipBarbetteType = PropsType.TYPE_UNKNOWN;
        }

        /// <summary>
        /// Linear scan that returns the first entry whose itemTypeId equals the numeric value of
        /// type, or null when none matches or the list is empty.
        /// </summary>
        public ItemCompoundNeedInfo GetItemCompoundNeedInfo(PropsType type)
        {
            for (int i = 0; i < _itemCompoundNeedInfoList.Count; i++)
            {
                if ((uint)type == _itemCompoundNeedInfoList[i].itemTypeId)
                {
                    return _itemCompoundNeedInfoList[i];
                }
            }

            return null;
        }

        public SeatGunSkinType GetSelfSeatGunSkinType()
        {
            return GetBarbetteGunID(EquipBarbetteType);
        }
        //获取股权炮台服装
        public SeatGunSkinType GetBarbetteGunID(PropsType type)
        {
            // Any type without a case, TYPE_UNKNOWN included, returns None.
            var skinType = SeatGunSkinType.None;
            switch (type)
            {
                case PropsType.MetalStormGunOneDay:
                    skinType = SeatGunSkinType.MetalStormGun;
                    break;
                // Each duration of the same barbette maps to one skin: FireWhirlsGunOneDay,
                // FireWhirlsGunTriduum and FireWhirlsGun7Day all give FireWhirlsGun.
                case PropsType.FireWhirlsGunTriduum:
                    skinType = SeatGunSkinType.FireWhirlsGun;
                    break;
                case PropsType.FireWhirlsGunOneDay:
                    skinType = SeatGunSkinType.FireWhirlsGun;
                    break;
                case PropsType.FireWhirlsGun7Day:
                    skinType = SeatGunSkinType.FireWhirlsGun;
                    break;
                case PropsType.MetalStormGunTriduum:
                    skinType = SeatGunSkinType.MetalStormGun;
                    break;
                case PropsType.MetalStormGun7Day:
                    skinType = SeatGunSkinType.MetalStormGun;
                    break;
                case PropsType.TYPE_MONTH_CARD_BARBETTE_ID:
                    skinType = SeatGunSkinType.MonthCardGun;
                    break;
                case PropsType.MonthCardGun30Day:
                    skinType = SeatGunSkinType.MonthCardGun;
                    break;
                default:
                    break;
            }
            return skinType;
        }
    }
}
