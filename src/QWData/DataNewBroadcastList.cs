/*
 * Keeps one position's broadcasts in a pending list and a history list. AddNewItem filters and
 * enqueues; GetData serves pending items first and moves each into history, and with
 * includeHistory it replays history in rotation once pending is empty. Each list is capped by its
 * constructor limit, and a limit of 0 or less means no cap.
 */
using System.Collections.Generic;

namespace QWData
{
    public class DataNewBroadcastList
    {
        // 请求的地方
        private BroadcastPos _pos;
        // 历史队列上限, 不大于0时不限制
        private int _historyCount;
        // 缓存队列数量
        private int _cacheCount;
        // 新消息队列
        private List<BroadcastModel> _newList;
        // 历史消息队列
        private List<BroadcastModel> _historyList;

        public DataNewBroadcastList(BroadcastPos pos, int historyCount, int cacheCount = 0)
        {
            _pos = pos;
            _historyCount = historyCount;
            _cacheCount = cacheCount;
            _newList = new List<BroadcastModel>();
            _historyList = new List<BroadcastModel>();
        }

        // 添加新的内容
        public void AddNewItem(BroadcastModel item)
        {
            if (item == null)
            {
                return;
            }
            // 不属于当前位置
            if ((item.pos & (int)_pos) != (int)_pos)
            {
                return;
            }
            if (item.func == 0)
            {
                return;
            }

            // Prize pool war items go to the front when their switch is on and are dropped
            // otherwise. Other functions are appended only when listed below, and most of them
            // also need their switch on.
            if (item.func == BroadcastFunc.PrizePoolWar)
            {
                // 奖池争霸优先播放
                if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.PRIZE_POOL_WAR))
                {
                    _newList.Insert(0, item);
                }
            }
            else
            {
                bool show = false;
                switch (item.func)
                {
                    case BroadcastFunc.All:
                    case BroadcastFunc.HitFish:
                        show = true;
                        break;
                    case BroadcastFunc.Exchange:
                        show = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE);
                        break;
                    case BroadcastFunc.PirateShip:
                        show = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.PIRATE_SHIP);
                        break;
                    case BroadcastFunc.GoldCalling:
                        show = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.GOLD_CALLING);
                        break;
                    case BroadcastFunc.Bocake:
                        show = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.BOCAKE);
                        break;
                    default:
                        show = false;
                        break;
                }
                if (show)
                {
                    _newList.Add(item);
                }
            }

            // When pending overflows, the oldest entry moves to history. If a prize pool war item
            // was just put at index 0, index 1 is moved instead, so the new item stays. Example:
            // fish with cache 10 holds 10 items, a prize item makes 11, and the item at index 1
            // goes to history.
            if (_cacheCount > 0 && _newList.Count > _cacheCount)
            {
                int evict = item.func == BroadcastFunc.PrizePoolWar ? 1 : 0;
                AddHistory(_newList[evict]);
                _newList.RemoveAt(evict);
            }
        }

        // 获取一条播放内容，ps:以后想显示历史记录等信息可以添加数据队列
        public BroadcastModel GetData(bool includeHistory)
        {
            BroadcastModel model = null;
            // 新数据优先
            if (_newList.Count > 0)
            {
                model = _newList[0];
                AddHistory(model);
                _newList.RemoveAt(0);
            }
            else if (includeHistory)
            {
                // 读取一条历史记录，并放回队尾循环播放
                if (_historyList.Count > 0)
                {
                    // Taking the head and re-adding it at the tail rotates history, so repeated
                    // calls cycle through it; removing first keeps the cap from dropping another
                    // entry.
                    model = _historyList[0];
                    _historyList.RemoveAt(0);
                    AddHistory(model);
                }
            }
            return model;
        }

        // 添加历史记录
        private void AddHistory(BroadcastModel item)
        {
            if (item == null)
            {
                return;
            }
            // At the cap the oldest entry is dropped before appending, so the list never grows
            // past _historyCount.
            if (_historyCount > 0 && _historyList.Count >= _historyCount)
            {
                _historyList.RemoveAt(0);
            }
            _historyList.Add(item);
        }

        // 清空
        public void Clear()
        {
            _historyList.Clear();
            _newList.Clear();
        }
    }
}
