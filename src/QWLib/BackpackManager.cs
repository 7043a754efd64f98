/*
 * Sends backpack requests to the server and keeps a per-item-id cache of item detail models. A
 * detail lookup is answered from the cache at once when possible; otherwise its callback is queued
 * by item id and a detail request is sent. SetBackpackItemInfoDetail then stores the arriving
 * model and calls the queued callbacks. Logging in requests the full item list.
 */
using System.Collections.Generic;
using QWPacket;
using QWData;

namespace QWLib
{
    public class BackpackManager : MonoManagerBase<BackpackManager, IBackpackManager>, IBackpackManager
    {
        /// <summary>
        /// Detail models by item id; an entry is only ever replaced, never removed.
        /// </summary>
        Dictionary<uint, BackpackItemInfoDetailModel> _backpackItemInfoDetailModelDict = new Dictionary<uint, BackpackItemInfoDetailModel>();
        /// <summary>
        /// Callbacks waiting for a detail model, keyed by item id; several waiters are combined
        /// into one multicast delegate.
        /// </summary>
        Dictionary<uint, OnRecvBackpackItemInfoDetailFunc> _getBackpackItemInfoDetailFuncDict = new Dictionary<uint, OnRecvBackpackItemInfoDetailFunc>();

        public override void OnLogin()
        {
            base.OnLogin();
            ReqBackpackItemInfoList();
        }

        public void ReqBuyBackpackItem(uint itemTypeId, uint itemNum)
        {
            ReqBuyBackpackItem reqBuyBackpackItem = ReqMsgBase.GetNewItem<ReqBuyBackpackItem>();
            reqBuyBackpackItem.Request(itemTypeId, itemNum);
        }

        public void ReqSellBackpackItem(uint itemTypeId, uint itemNum)
        {
            ReqSellBackpackItem reqSellBackpackItem = ReqMsgBase.GetNewItem<ReqSellBackpackItem>();
            reqSellBackpackItem.Request(itemTypeId, itemNum);
        }

        /// <summary>
        /// Unknow is sent as type 0 and getAll as 1 or 0; the default call sends type 0, page 0 and
        /// flag 1.
        /// </summary>
        public void ReqBackpackItemInfoList(bool getAll = true, BackpackItemType itemType = BackpackItemType.Unknow,
            uint page = 0)
        {
            uint itemType0;
            if (itemType == BackpackItemType.Unknow)
                itemType0 = 0;
            else
            {
                itemType0 = (uint)itemType;
            }

            ReqBackpackItemList reqBackpackItemList = new ReqBackpackItemList();
            reqBackpackItemList.Request(itemType0, page, getAll ? 1u : 0u);
        }

        public void GetBackpackItemInfoDetailModel(uint itemId, OnRecvBackpackItemInfoDetailFunc func)
        {
            // Cache hit: the callback runs synchronously and no request is sent.
            if (_backpackItemInfoDetailModelDict.ContainsKey(itemId))
            {
                if (!func.IsNullOrDestroyed())
                {
                    func(_backpackItemInfoDetailModelDict[itemId]);
                }

                return;
            }

            // Cache miss: every call sends a new request, even while one for the same id is
            // already pending, and its callback joins the existing ones.
            if (_getBackpackItemInfoDetailFuncDict.ContainsKey(itemId))
                _getBackpackItemInfoDetailFuncDict[itemId] += func;
            else
                _getBackpackItemInfoDetailFuncDict[itemId] = func;

            ReqBackpackItemInfoDetail reqBackpackItemInfoDetail = new ReqBackpackItemInfoDetail();
            reqBackpackItemInfoDetail.Request(itemId);
        }

        public void SetBackpackItemInfoDetail(BackpackItemInfoDetailModel model)
        {
            // The model is stored before the callbacks run, so a callback that asks for the same
            // id is answered from the cache.
            _backpackItemInfoDetailModelDict[model.itemId] = model;
            // The queued callbacks stay in the dictionary after they run; later lookups for this
            // id are answered from the cache before reaching them.
            if (_getBackpackItemInfoDetailFuncDict.ContainsKey(model.itemId))
            {
                OnRecvBackpackItemInfoDetailFunc func = _getBackpackItemInfoDetailFuncDict[model.itemId];
                if (func != null)
                    func(model);
            }
        }
    }
}
