/*
 * Keeps every known backpack item model in one list that the property hands out directly, so
 * callers share and may change the same instance. Type queries build a fresh list on each call, so
 * altering that result leaves the stored list intact. Lookups by id scan the list and return the
 * first match. Clear empties the list after the base module reset.
 */
using UnityEngine;
using System.Collections.Generic;
using QWLib;

namespace QWData
{
    public class DataBackpack : DataModule<DataBackpack>
    {
        List<BackpackItemInfoModel> _backpackItemInfoModelList = new List<BackpackItemInfoModel>();
        public List<BackpackItemInfoModel> backpackItemInfoModelList
        {
            get { return _backpackItemInfoModelList; }
        }

        /// <summary>
        /// 获取物品信息列表，NumDisplay
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public List<BackpackItemInfoModel> GetBackpackItemInfoModelListByType(BackpackItemType itemType)
        {
            List<BackpackItemInfoModel> infoModelList = new List<BackpackItemInfoModel>();
            for (int i = 0; i < _backpackItemInfoModelList.Count; i++)
            {
                BackpackItemInfoModel infoModel = _backpackItemInfoModelList[i];
                if (infoModel.itemType == itemType)
                {
                    // Counts are uint, so this keeps items with a positive count plus zero-count
                    // items whose dispaly flag is set; count 0 with dispaly false is left out.
                    if (infoModel.itemNum > 0 || (infoModel.dispaly && infoModel.itemNum == 0))
                    {
                        infoModelList.Add(_backpackItemInfoModelList[i]);
                    }
                }
            }
            return infoModelList;
        }

        public BackpackItemInfoModel GetBackpackItemInfoModelByItemId(uint itemId)
        {
            // List.Find returns null when no item has this id, so callers must handle a missing
            // item.
            BackpackItemInfoModel backpackItemInfoModel = _backpackItemInfoModelList.Find(o => o.itemId == itemId);
            return backpackItemInfoModel;
        }

        public override void Clear()
        {
            base.Clear();
            _backpackItemInfoModelList.Clear();
        }
    }
}
