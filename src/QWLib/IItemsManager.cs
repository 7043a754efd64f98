/*
 * Declares the callback types and the contract for the backpack item data module. Items are
 * requested from the server by item type id, one id or a list at a time, and the answer comes
 * through the matching callback. The Set and Add methods push items or counts that are already
 * known into the module.
 */
using UnityEngine;
using System.Collections.Generic;
using QWData;
namespace QWLib
{
    public delegate void OnRecvItemCountFunc(uint num);

    public delegate void OnRecvItemInfoFunc(ItemInfoModel data);

    public delegate void OnRecvItemInfosFunc(List<ItemInfoModel> datas);

    public delegate void OnRecvBackpackItemInfoDetailFunc(QWData.BackpackItemInfoDetailModel data);

    /// <summary>
    /// 新的背包系统数据模块
    /// </summary>
    public interface IItemsManager
    {
        /// <summary>
        /// The replace flag defaults to false.
        /// </summary>
        void AddBackpackItemInfo(ItemInfoModel item, bool replace = false);
       

        /// <summary>
        /// In this variant the callback is optional.
        /// </summary>
        void GetBackpackGoodsItemFromServer(uint itemTypeId, OnRecvItemInfoFunc func = null);


        /// <summary>
        /// Unlike GetBackpackGoodsItemFromServer, the callback here has no default and must be
        /// passed.
        /// </summary>
        void GetBackpackItemFromServer(uint itemTypeId, OnRecvItemInfoFunc func) ;

  
        /// <summary>
        /// Batch form: a list of type ids is answered by one callback that carries a list of
        /// ItemInfoModel.
        /// </summary>
        void GetBackpackItemsFromServer(List<uint> itemTypeIds, OnRecvItemInfosFunc func = null);
        /// <summary>
        /// 请求背包 设置
        /// </summary>
        void SetBackpackItems(List<ItemInfoModel> items);
        /// <summary>
        /// 获得道具数量
        /// </summary>
        void GetBackpackItemCountFromServer(uint itemTypeId, OnRecvItemCountFunc func);
        /// <summary>
        /// 通知道具数量发生变化
        /// </summary>
        void SetBackpackItemCount(uint itemTypeId, uint itemCount);
    }
}
