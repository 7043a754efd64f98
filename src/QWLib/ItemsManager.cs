/*
 * Caches item info records by itemTypeId and queues callbacks for lookups still in flight. Lookups
 * answer from the cache when they can. Otherwise they add the caller to a per-type delegate and
 * send a request. The reply later arrives through SetBackpackItems or AddBackpackItemInfo, which
 * fill the cache and fire and remove the waiting delegates. Item counts follow the same
 * queue-and-reply pattern without a cache and are completed by SetBackpackItemCount.
 */
using System.Collections.Generic;
using QWData;

namespace QWLib
{
    public class ItemsManager : ManagerBase<ItemsManager, IItemsManager>, IItemsManager
    {
        /// <summary>
        /// Cache of received item info keyed by itemTypeId; entries stay until Clear.
        /// </summary>
        Dictionary<uint, ItemInfoModel> _newItemDict = new Dictionary<uint, ItemInfoModel>();
        /// <summary>
        /// Pending single-item callbacks per itemTypeId, combined with += so every waiting caller
        /// is notified by one reply.
        /// </summary>
        Dictionary<uint, OnRecvItemInfoFunc> _newFuncsDict = new Dictionary<uint, OnRecvItemInfoFunc>();
        /// <summary>
        /// Only one batch callback is held; a later batch query with a non-null func replaces an
        /// earlier one still waiting.
        /// </summary>
        OnRecvItemInfosFunc _batchQueryCallback = null;
        Dictionary<uint, OnRecvItemCountFunc> _getCountFuncsDict = new Dictionary<uint, OnRecvItemCountFunc>();

        /// <summary>
        /// Empties the cache and both pending-callback dictionaries; _batchQueryCallback is left as
        /// it is.
        /// </summary>
        public override void Clear()
        {
            _newFuncsDict.Clear();
            _newItemDict.Clear();
            _getCountFuncsDict.Clear();
        }

        /// <summary>
        /// A cached type is answered synchronously; otherwise the callback is queued and a
        /// one-element batch request is sent. Every uncached call sends a request, even when one
        /// for the same type is already waiting.
        /// </summary>
        public void GetBackpackItemFromServer(uint itemTypeId, OnRecvItemInfoFunc func = null)
        {
            if (_newItemDict.ContainsKey(itemTypeId))
            {
                ItemInfoModel item = _newItemDict[itemTypeId];
                if (func != null)
                {
                    func(item);
                }
                return;
            }
            else if (_newFuncsDict.ContainsKey(itemTypeId))
            {
                // Combining a null func leaves the existing delegate unchanged, so a caller
                // without a callback still triggers the request.
                _newFuncsDict[itemTypeId] += func;
            }
            else
            {
                _newFuncsDict[itemTypeId] = func;
            }
            // request item infos

            List<uint> items = new List<uint>();
            items.Add(itemTypeId);

            GetBackpackItemsFromServer(items);

        }

        /// <summary>
        /// A null func keeps any earlier batch callback, which then receives the next reply.
        /// </summary>
        public void GetBackpackItemsFromServer(List<uint> itemTypeIds, OnRecvItemInfosFunc func = null)
        {
            if (!Extension.IsNullOrDestroyed(func))
            {
                _batchQueryCallback = func;
            }
            QWPacket.ReqQueryItemInfoBatch reqPacket = new QWPacket.ReqQueryItemInfoBatch();
            reqPacket.Request(itemTypeIds);
        }

        public void SetBackpackItems(List<ItemInfoModel> items)
        {
            foreach (var item in items)
            {
                _newItemDict[item.itemTypeId] = item;
            }
            // Per-type callbacks fire only when the reply holds exactly one item. When types
            // arrive in a larger batch, the cache is filled but their waiting callbacks stay
            // queued.
            if (items.Count == 1 && _newFuncsDict.ContainsKey(items[0].itemTypeId))
            {
                OnRecvItemInfoFunc func = _newFuncsDict[items[0].itemTypeId];
                if (func != null)
                {
                    func(items[0]);
                }
                _newFuncsDict.Remove(items[0].itemTypeId);
            }        
            // The batch callback receives the whole list once and is then cleared.
            if (_batchQueryCallback != null)
            {
                _batchQueryCallback(items);
                _batchQueryCallback = null;
            }
        }

        /// <summary>
        /// Stores one record; if the type is already cached and replace is false, it returns
        /// without storing or firing anything. After storing, any callbacks waiting on that type
        /// run and are removed.
        /// </summary>
        public void AddBackpackItemInfo(ItemInfoModel item, bool replace = false)
        {
            if(Extension.IsNullOrDestroyed(item))
            {
                return;
            }
            if(_newItemDict.ContainsKey(item.itemTypeId) && !replace)
            {
                return;
            }
            _newItemDict[item.itemTypeId] = item;
            OnRecvItemInfoFunc func;
            if(_newFuncsDict.ContainsKey(item.itemTypeId))
            {
                func = _newFuncsDict[item.itemTypeId];
                if (func != null)
                {
                    func(item);
                }
                _newFuncsDict.Remove(item.itemTypeId);
            }
        }

        /// <summary>
        /// Same cache-then-queue logic as GetBackpackItemFromServer, but the request goes to
        /// MysteryShopManager.ReqGoodsDescription with the type id as a decimal string.
        /// </summary>
        public void GetBackpackGoodsItemFromServer(uint itemTypeId, OnRecvItemInfoFunc func = null)
        {
            if (_newItemDict.ContainsKey(itemTypeId))
            {
                ItemInfoModel item = _newItemDict[itemTypeId];
                if (func != null)
                {
                    func(item);
                }
                return;
            }
            else if (_newFuncsDict.ContainsKey(itemTypeId))
            {
                _newFuncsDict[itemTypeId] += func;
            }
            else
            {
                _newFuncsDict[itemTypeId] = func;
            }

            // request item infos
            MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqGoodsDescription(itemTypeId.ToString());
        }

        /// <summary>
        /// Counts are never cached: each call queues its callback and sends a request, and one
        /// reply answers every caller waiting on that type.
        /// </summary>
        public void GetBackpackItemCountFromServer(uint itemTypeId, OnRecvItemCountFunc func)
        {
            if (_getCountFuncsDict.ContainsKey(itemTypeId))
            {
                _getCountFuncsDict[itemTypeId] += func;
            }
            else
            {
                _getCountFuncsDict[itemTypeId] = func;
            }
            QWPacket.ReqBackpackItemCount reqPacket = new QWPacket.ReqBackpackItemCount();
            reqPacket.Send(itemTypeId);
        }

        /// <summary>
        /// A count for a type with no waiting callbacks is dropped.
        /// </summary>
        public void SetBackpackItemCount(uint itemTypeId, uint itemCount)
        {
            if (_getCountFuncsDict.ContainsKey(itemTypeId))
            {
                OnRecvItemCountFunc func = _getCountFuncsDict[itemTypeId];
                if (func != null)
                {
                    func(itemCount);
                }
                _getCountFuncsDict.Remove(itemTypeId);
            }
        }
    }
}
