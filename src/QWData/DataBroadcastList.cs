/*
 * Holds broadcast strings in two FIFO queues. New items wait in _newList, and each item handed out
 * moves to the end of a bounded _historyList, from which it can be replayed later. init must set
 * both limits before use; Clear empties the queues but keeps the limits.
 */
using System.Collections.Generic;
using QWLib;

namespace QWData
{
    public class DataBroadcastList
    {
        private Queue<string> _newList = new Queue<string>();
        private Queue<string> _historyList = new Queue<string>();
        private int _historyCount;
        private int _cacheCount;

        public void init(int cacheCount, int historyCount)
        {
            this._cacheCount = cacheCount;
            _historyCount = historyCount;
        }

        /// <summary>
        /// 添加一条数据
        /// </summary>
        /// <param name="item"></param>
        public void addNewItem(string item)
        {
            // A null item is not queued, but the cap check below still runs.
            if (item != null)
            {
                _newList.Enqueue(item);
            }
            // A cache count of 0 or less means no cap; with 10, adding an 11th unread item moves
            // the oldest straight into history without it ever being returned.
            if (_cacheCount > 0)
            {
                if (_newList.Count > _cacheCount)
                {
                    addHistory(_newList.Dequeue());
                }
            }
        }

        /// <summary>
        /// 获取一条数据
        /// includeHistory 为true时 没有新数据则返回历史数据
        /// </summary>
        public string getData(bool includeHistory)
        {
            string item;
            if (_newList.Count > 0)
            {
                item = _newList.Dequeue();
            }
            else
            {
                if (!includeHistory)
                {
                    return null;
                }
                if (_historyList.Count == 0)
                {
                    return null;
                }
                item = _historyList.Dequeue();
            }
            // The returned item goes to the end of history whether new or replayed, so replays
            // cycle: history [a, b] returns a and becomes [b, a].
            addHistory(item);
            return item;
        }

        private void addHistory(string item)
        {
            if (item == null)
            {
                return;
            }
            // Removes at most one per add, so history stays within its limit; with a limit of 0
            // the second clause lets one item in, and later adds swap that single item.
            if (_historyList.Count >= _historyCount && _historyList.Count > 0)
            {
                _historyList.Dequeue();
            }
            _historyList.Enqueue(item);
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void Clear()
        {
            _historyList.Clear();
            _newList.Clear();
        }
    }
}
