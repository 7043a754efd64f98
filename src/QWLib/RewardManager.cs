/*
 * Resolves reward data by numeric id or by string list id. It answers first from an in-memory
 * cache, then, for numeric ids, from the reward config table. Failing that, it sends a ReqReward
 * and keeps the callback until onRecvReward gets the reply. Each request takes the next value of a
 * shared counter, and _reqIdDict maps that value to the id requested. The type of the stored id
 * (uint or string) tells onRecvReward which callback table and cache to use.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace QWLib
{
    public class RewardManager : ManagerBase<RewardManager,IRewardManager>, IRewardManager
    {
        Dictionary<uint, RewardFunc> _rewardFuncList = new Dictionary<uint, RewardFunc>();
        Dictionary<uint, RewardData> _cache = new Dictionary<uint, RewardData>();

        Dictionary<string, RewardListFunc> _rewardListFuncList = new Dictionary<string, RewardListFunc>();
        Dictionary<string, List<RewardData>> _cacheList = new Dictionary<string, List<RewardData>>();

        /// <summary>
        /// Each value is either a uint reward id or a string list id, and onRecvReward branches on
        /// which one it is.
        /// </summary>
        Dictionary<uint, object> _reqIdDict = new Dictionary<uint, object>();
        uint _index;  


        public override void Init()
        {
            base.Init();
            // The counter is pre-incremented before each send, so resetting it to 0 makes the
            // first request go out with index 1.
            _index = 0;
        }
        
        public void getReward(uint id, RewardFunc func)
        {
            RewardData data = getItemFromLocal(id);

            // The synchronous path needs both a cached hit and a callback; with a null callback a
            // server request is sent even when the data is cached.
            if (null != data && null != func)
            {
                func(data);
                return;
            }
            getItemFromSever(id, func);
        }

        public RewardData GetReward(uint id, bool isCaculateAntiAddiction = false)
        {
            RewardData data = getItemFromLocal(id);
            if (isCaculateAntiAddiction && data != null)
            {
                // The adjusted gold is set on a new RewardData built from the cached one, so the
                // cached entry keeps its original gold.
                RewardData copyData = new RewardData(data);
                copyData.gold = MonoManagerBase<AntiAddictionManager, IAntiAddictionManager>.Instance.CaculateAntiAddictionProfit(data.gold);
                return copyData;
            }
            else
            {
                return data;
            }
        }

        RewardData getItemFromLocal(uint id)
        {
            if (_cache.ContainsKey(id))
            {
                return _cache[id];
            }
            else
            {
                RewardData item;
                // A row found in the config table is cached, so the table is searched at most once
                // for each id it contains.
                LanvoVex.tDictReward d1 = LanvoVex.DictManager.Instance.getConfigById<LanvoVex.tDictReward>(LanvoVex.tDictReward.ItemDefine.REWARD_ID, id);
                if (null != d1)
                {
                    item = new RewardData(d1);
                    _cache[id] = item;
                    return _cache[id];
                }
                return null;
            }
        }

        void getItemFromSever(uint rewardId, RewardFunc func = null)
        {
            if (_rewardFuncList.ContainsKey(rewardId))
            {
                // A second caller for an id that is still pending is chained onto the first, so
                // both run when the reply arrives; a new request is sent anyway.
                _rewardFuncList[rewardId] = (RewardFunc)Delegate.Combine(_rewardFuncList[rewardId], func);
            }
            else
            {
                _rewardFuncList[rewardId] = func;
            }

            QWPacket.ReqReward reqReward = new QWPacket.ReqReward();
            reqReward.send(rewardId.ToString(), 0, ++_index);

            // For example, after two earlier requests this one is sent and recorded under 3.
            _reqIdDict[_index] = rewardId;
        }

        public void onRecvReward(uint id,List<RewardData> list)
        {
            if (!_reqIdDict.ContainsKey(id))
                return;

            object reqId = _reqIdDict[id];
            if (reqId.GetType() == typeof(uint))
            {
                foreach (var item in list)
                {
                    // Callbacks are matched on each returned item's ID, not on the request index,
                    // so one reply can serve several pending ids; each callback runs once and is
                    // then removed.
                    uint iid = (uint)item.ID;
                    _cache[iid] = item;
                    if (_rewardFuncList.ContainsKey(iid))
                    {
                        var func = _rewardFuncList[iid];
                        if (null != func)
                        {
                            func(item);
                        }
                        _rewardFuncList.Remove(iid);
                    }
                }
            }
            else if (reqId.GetType() == typeof(string))
            {
                var sid = reqId as string;
                if (_rewardListFuncList.ContainsKey(sid))
                {
                    var func = _rewardListFuncList[sid];
                    if (null != func)
                    {
                        func(list);
                    }
                    _rewardListFuncList.Remove(sid);
                }
                _cacheList[sid] = list;
            }
        }

        public void getRewardList(string id, RewardListFunc func)
        {
            var dataList = getItemFromLocal(id);

            if (null != dataList && null != func)
            {
                func(dataList);
                return;
            }

            getItemFromSever(id, func);
        }

        List<RewardData> getItemFromLocal(string id)
        {
            if (_cacheList.ContainsKey(id))
            {
                return _cacheList[id];
            }
            return null;
        }

        void getItemFromSever(string rewardId, RewardListFunc func = null)
        {
            if (_rewardListFuncList.ContainsKey(rewardId))
            {
                _rewardListFuncList[rewardId] = (RewardListFunc)Delegate.Combine(_rewardListFuncList[rewardId], func);
            }
            else
            {
                _rewardListFuncList[rewardId] = func;
            }

            QWPacket.ReqReward reqReward = new QWPacket.ReqReward();
            // This uses the same counter as the numeric path and passes 1 as the second argument,
            // where that path passes 0.
            reqReward.send(rewardId, 1, ++_index);

            _reqIdDict[_index] = rewardId;
        }
    }
}
