/*
 * Holds the hall, fish and mall broadcast queues, fans each incoming broadcast out to all three so
 * each can filter by position, and returns one model per request. The hall path puts a random
 * health warning in place of every fourth request. Hall and fish fall back to a default message
 * when their queue yields nothing. Init creates the queues, so it must run before Clear,
 * AddBroadcast or GetData; login and logout empty them.
 */
using System;
using System.Collections.Generic;
using QWLib;

namespace QWData
{
    public class DataNewBroadcast : DataModule<DataNewBroadcast>
    {
        // 循环播放计时
        private int _count;

        // 生命值警告
        private List<string> _healthMsg;

        // 大厅广播队列
        private DataNewBroadcastList _hallBroadcastList;

        // 捕鱼广播队列
        private DataNewBroadcastList _fishBroadcastList;

        // 商城广播队列
        private DataNewBroadcastList _mallBroadcastList;

        public DataNewBroadcast()
        {
        }

        public override void Init()
        {
            // _count is read and changed only by the hall branch of GetData.
            _count = 0;
            _healthMsg = new List<string>();
            _healthMsg.Add(LanguageManager.getValueEx(11000030));
            _healthMsg.Add(LanguageManager.getValueEx(11000031));

            // Hall keeps up to 32 history and 32 pending items, and fish keeps 10 and 10. Mall
            // keeps 5 history with no pending limit, because cacheCount defaults to 0.
            _hallBroadcastList = new DataNewBroadcastList(BroadcastPos.Hall, 32, 32);
            _fishBroadcastList = new DataNewBroadcastList(BroadcastPos.Fish, 10, 10);
            _mallBroadcastList = new DataNewBroadcastList(BroadcastPos.Mall, 5);

            base.Init();
        }

        public override void Clear()
        {
            base.Clear();

            _hallBroadcastList.Clear();
            _fishBroadcastList.Clear();
            _mallBroadcastList.Clear();
        }


        // 登录重置
        public override void OnLogin()
        {
            base.OnLogin();
            Clear();
        }

        // 登出重置
        public override void OnLogout()
        {
            base.OnLogout();
            Clear();
        }

        // 添加广播消息，由各队列按位置过滤
        public void AddBroadcast(BroadcastModel info)
        {
            if (info == null)
            {
                return;
            }
            // The same model instance is offered to every queue; each keeps it only if its
            // position bits and function pass that queue's own checks.
            _hallBroadcastList.AddNewItem(info);
            _fishBroadcastList.AddNewItem(info);
            _mallBroadcastList.AddNewItem(info);
        }

        // 获取一条广播内容
        public BroadcastModel GetData(BroadcastPos pos, bool includeHistory = false)
        {
            BroadcastModel model = null;
            switch (pos)
            {
                case BroadcastPos.Hall:
                    {
                        // Trace: hall calls one to three return queued items. The fourth makes
                        // _count 4, resets it to 0 and returns a health warning, so the cycle
                        // repeats every four calls.
                        _count++;
                        if (_count > 3)
                        {
                            _count = 0;
                            model = GetHealthMsg(); // 生命值警告
                        }
                        else
                        {
                            model = _hallBroadcastList.GetData(includeHistory);
                        }
                        // An empty queue result is replaced by the default message, here and in
                        // the fish branch.
                        if (model.IsNullOrDestroyed())
                        {
                            model = GetDefMsg(pos);
                        }
                        break;
                    }

                case BroadcastPos.Fish:
                    {
                        model = _fishBroadcastList.GetData(includeHistory);
                        if (model.IsNullOrDestroyed())
                        {
                            model = GetDefMsg(pos);
                        }
                        break;
                    }

                case BroadcastPos.Mall:
                    {
                        // Mall has no default fallback, so this returns null when mall has no
                        // pending items and history is excluded or empty.
                        model = _mallBroadcastList.GetData(includeHistory);
                        break;
                    }
            }
            return model;
        }

        // 生命值过低警告
        private BroadcastModel GetHealthMsg()
        {
            BroadcastModel model = new BroadcastModel();
            model.pos = 1;
            model.func = BroadcastFunc.All;
            model.style = BroadcastStyle.Normal;
            // Next(0, 2) returns 0 or 1, choosing one of the two warnings loaded in Init.
            model.content = _healthMsg[new Random().Next(0, 2)];
            return model;
        }

        // 默认的
        public BroadcastModel GetDefMsg(BroadcastPos pos)
        {
            BroadcastModel model = new BroadcastModel();
            model.pos = (int)pos;
            model.func = BroadcastFunc.All;
            model.style = BroadcastStyle.Normal;
            model.content = LanguageManager.getValueEx(10200002);
            return model;
        }
    }

}
