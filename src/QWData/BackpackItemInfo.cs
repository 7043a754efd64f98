/*
 * Describes one backpack item and attaches its detail record on demand. Changing itemNum to a new
 * value stores it and broadcasts OnBackpackItemNumChangeNotify with the itemId, so listeners must
 * look the count up themselves. The detail model is fetched through BackpackManager, cached in the
 * private field, and passed to the caller's callback. SortByItemId gives an ascending order by
 * itemId for list sorting.
 */
using UnityEngine;
using QWLib;
using UnityEngine.UI;

namespace QWData
{
    public class BackpackItemInfoModel
    {
        public BackpackItemType itemType;//物品模块
        public ItemClass itemClass;//物品子类型      
        public uint itemId;
        public string itemName;
        public string itemIcon;

        private uint _itemNum;
        public uint itemNum
        {
            get { return _itemNum; }
            set
            {
                // Assigning the same count sends no event; for example 5 to 5 is silent while 5 to
                // 4 notifies.
                if (_itemNum != value)
                {
                    _itemNum = value;
                    EventSystem.SendEvent(Event_Backpack.OnBackpackItemNumChangeNotify, (object)itemId);
                }
            }
        }

        /// <summary>
        /// Read by DataBackpack: when set, the item is still listed while itemNum is 0.
        /// </summary>
        public bool dispaly;
        private BackpackItemInfoDetailModel _itemInfoDetailModel;
        public BackpackItemInfoDetailModel itemInfoDetailModel
        {
            get { return _itemInfoDetailModel; }
        }

        public void GetBackpackItemInfoDetailModel(OnRecvBackpackItemInfoDetailFunc func)
        {
            // A request goes to BackpackManager only while no detail model is cached; the reply is
            // stored before func runs, so later calls reuse it without asking again.
            if (_itemInfoDetailModel.IsNullOrDestroyed())
            {
                MonoManagerBase<BackpackManager, IBackpackManager>.Instance.GetBackpackItemInfoDetailModel(itemId, data =>
                 {
                     _itemInfoDetailModel = data;
                     if (!func.IsNullOrDestroyed())
                     {
                         func(_itemInfoDetailModel);
                     }
                 });
            }
            else
            {
                if (!func.IsNullOrDestroyed())
                {
                    func(_itemInfoDetailModel);
                }
            }
        }

        /// <summary>
        /// Compares instead of subtracting, since a uint difference such as 1 - 2 would wrap to a
        /// large value rather than give a negative result.
        /// </summary>
        public static int SortByItemId(BackpackItemInfoModel a, BackpackItemInfoModel b)
        {
            if (a.itemId == b.itemId)
            {
                return 0;
            }
            else if (a.itemId < b.itemId)
            {
                return -1;
            }
            return 1;
        }
    }

    public class BackpackItemInfoDetailModel
    {
        public uint itemId;
        public string desc;

        public uint buyPrice;
        public uint buyCurrencyType;

        public uint sellPrice;
        public uint sellCurrencyType;

        public uint compositCount;
        public uint giveMinCount;

        public uint cooldown;  //使用冷却时间
        public uint lifeCycle;
        public bool canSellInBackpack;
        public bool canBuyInBackpack;
        public bool canUseInBackpack;//背包直接使用
        public bool disappear;//背包中完全消失，不受回收猫影响，一般是红包券使用
        public string funcPtr;
    }
}
