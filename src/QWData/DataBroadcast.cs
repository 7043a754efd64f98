/*
 * Stores the scrolling broadcast texts. Packet handlers push catch and mall messages into bounded
 * DataBroadcastList queues, and the display pulls one text per getData call. For the general type,
 * getData rotates through its sources: every fourth request returns one of two localized health
 * messages. Other requests return a fresh mall message if there is one, else a catch message that
 * may be replayed from history. Init, login and logout all empty the lists.
 */
using QWData;
using System.Collections.Generic;
using QWLib;
using UnityEngine;
using System.Timers;
using QWPacket;
using System;
using DG.Tweening;
using Object = UnityEngine.Object;
using LanvoVex;


namespace QWData
{
    public class DataBroadcast : DataModule<DataBroadcast>
    {
        /// <summary>
        /// init(10, 10) below keeps at most 10 unread catch messages before the oldest spills into
        /// a 10-entry history.
        /// </summary>
        private DataBroadcastList _catchFish = new DataBroadcastList();
        /// <summary>
        /// init(0, 5) leaves the unread mall queue unbounded, since a cache count of 0 turns the
        /// cap off, and keeps 5 in history.
        /// </summary>
        private DataBroadcastList _mall = new DataBroadcastList();
        private DataBroadcastList _vipCatch;
        // 记录滚动广告总次数
        private int count;
        private List<string> _healthMsg = new List<string>();

        public override void Init()
        {
            base.Init();
            _catchFish.init(10, 10);
            _mall.init(0, 5);
            _healthMsg.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            _catchFish.Clear();
            _mall.Clear();
            _healthMsg.Clear();
        }

        public override void OnLogin()
        {
            base.OnLogin();
            // Clearing here keeps broadcasts from before a login or logout from being shown after
            // it.
            Clear();
        }

        public override void OnLogout()
        {
            base.OnLogout();
            Clear();
        }

        /// <summary>
        /// 添加一条抓捕信息
        /// </summary>
        /// <param name="fish"></param>
        public void addCatchFish(string fish)
        {
            if (fish.IsNullOrEmpty())
            {
                return;
            }

            this._catchFish.addNewItem(fish);
        }

        /// <summary>
        /// 添加一条商城信息
        /// </summary>
        /// <param name="mall"></param>
        public void addMall(string mall)
        {
            if (!mall.IsNullOrEmpty())
            {
                // Mall messages are dropped unless the TICKET_EXCHANGE switch is on.
                if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE))
                {
                    this._mall.addNewItem(mall);
                }
            }
        }

        /// <summary>
        /// 添加一条VIP抓捕信息
        /// </summary>
        /// <param name="fish"></param>
        public void addVipFish(string fish)
        {
            // Does nothing while _vipCatch is null.
            if (this._vipCatch.IsNullOrDestroyed())
            {
                return;
            }
            this._vipCatch.addNewItem(fish);
        }

        /// <summary>
        /// 获取一条广告数据
        /// 当 includeHistory 为true 且没有新数据时返回历史数据
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="includeHistory"></param>
        /// <returns></returns>
        public string getData(BroadcastType dataType, bool includeHistory = false)
        {
            string data;
            // 返回高级房间广播
            if (dataType == BroadcastType.VipFish)
            {
                return _vipCatch.getData(includeHistory);
            }
            // 返回商城广告
            if (dataType == BroadcastType.Mall)
            {
                return _mall.getData(includeHistory);
            }
            // Trace: requests 1 to 3 fall through to mall or catch; on request 4, count is 4,
            // which is more than 3, so it resets and a health message is returned; so one in four.
            count++;
            // 总的广告次数大于3 ， 返回血量广告
            if (count > 3)
            {
                count = 0;
                return GetHealthMsg();
            }
            // 商城广告获取一次
            data = getData(BroadcastType.Mall);

            if (data.IsNullOrEmpty())
            {
                // 返回捉奖品广播
                return _catchFish.getData(true);
            }
            return data;
        }

        private string GetHealthMsg()
        {
            // Refills on the first call after Init or Clear, when the list is empty, with two
            // fixed language entries.
            if (_healthMsg.Count < 2)
            {
                _healthMsg.Clear();
                _healthMsg.Add(LanguageManager.getValueEx(11000030));
                _healthMsg.Add(LanguageManager.getValueEx(11000031));
            }
            System.Random rd = new System.Random();
            // Next(0, 2) gives 0 or 1, picking one of the two entries.
            return _healthMsg[rd.Next(0,2)];
        }
        

    }
}
