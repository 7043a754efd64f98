/*
 * Holds the state of the moon-cake operational activity. It keeps the matching activity model,
 * looked up lazily from DataOpActivity, along with the ticket count, the begin and end times and a
 * history list. The status getter moves a Shelf or OnActivity status forward by comparing the
 * clock with the stored times, so SetBeginTime and SetEndTime must run before the status is read.
 * BoCakeHistoryItemModel parses a pipe-separated note into reward counts and pending ids, and
 * BoCakeResultInfo carries one result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static QWLib.Utility;

namespace QWData
{
    public class DataBoCake : DataModule<DataBoCake>
    {
        private OpActivityInfoModel _opActivityInfoModel;
        public OpActivityInfoModel opActivityInfoModel
        {
            get
            {
                // The lookup runs again whenever the cached model is null or destroyed. It stays
                // null if no MoonCake activity is in the list.
                if (_opActivityInfoModel.IsNullOrDestroyed())
                {
                    _opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == OpActivityType.MoonCake);
                }
                return _opActivityInfoModel;
            }
        }

        private OpActivityStatusType _opActivityStatusType;
        public OpActivityStatusType opActivityStatusType
        {
            set { _opActivityStatusType = value; }
            get
            {
                // Only Shelf and OnActivity move forward. Inside the open interval it becomes
                // OnActivity, and after the end it becomes ActivityEnds, which then sticks because
                // later reads skip this block. Before the start, a Shelf status stays unchanged.
                if (_opActivityStatusType == OpActivityStatusType.Shelf || _opActivityStatusType == OpActivityStatusType.OnActivity)
                {
                    DateTime curTime = DateTime.Now;
                    if (curTime > _beginTime && curTime < _endTime)
                    {
                        _opActivityStatusType = OpActivityStatusType.OnActivity;
                    }
                    else if (curTime > _endTime)
                    {
                        _opActivityStatusType = OpActivityStatusType.ActivityEnds;
                    }
                }
                return _opActivityStatusType;
            }
        }

        public override void OnLogout()
        {
            // Only the ticket and the cached model are cleared. The times, the status and the
            // history list keep their values.
            base.OnLogout();
            _boCakeTicket = 0;
            _opActivityInfoModel = null;
        }

        public uint ActivityId
        {
            get
            {
                // This reads the backing field, not the property, so it returns 0 until
                // opActivityInfoModel has been read at least once since the last logout.
                if (_opActivityInfoModel.IsNullOrDestroyed())
                {
                    return 0;
                }
                return _opActivityInfoModel.ActivityId;
            }
        }

        private int _boCakeTicket;
        public int BoCakeTicket
        {
            get { return _boCakeTicket; }
        }

        public void SetBoCakeTicket(string num)
        {
            int intNum;
            // For example, "12" gives 12, while "abc" or null gives 0.
            if (Int32.TryParse(num, out intNum))
            {
                _boCakeTicket = intNum;
            }
            else
            {
                _boCakeTicket = 0;
            }
        }
        
        private DateTime _beginTime;
        public void SetBeginTime(uint beginTime)
        {
            _beginTime = beginTime.UnixTimestampToDateTime();
        }

        public string BeginTime
        {
            get { return _beginTime.ToString("yyyy.MM.dd HH:mm:ss"); }
        }

        private DateTime _endTime;
        public void SetEndTime(uint endTime)
        {
            _endTime = endTime.UnixTimestampToDateTime();   
        }

        public string EndTime
        {
            get { return _endTime.ToString("yyyy.MM.dd HH:mm:ss"); }
        }
        
        private List<BoCakeHistoryItemModel> _boCakeHistoryList = new List<BoCakeHistoryItemModel>();
        public List<BoCakeHistoryItemModel> BoCakeHistoryList
        {
            get { return _boCakeHistoryList; }
        }
    }

    public class BoCakeHistoryItemModel
    {
        public BoCakeResult Type;
        public uint DoTime;
        public uint Status;
        public uint RewardId;

        public string Note
        {
            set
            {
                // For example, "5|2|11,,12" gives a total of 5, a received count of 2 and ids "11"
                // and "12", because empty segments are skipped. A note without exactly three parts
                // changes nothing. Ids are appended, so setting Note again adds to the existing
                // list.
                string[] reward = value.Split('|');
                if (reward.Length == 3)
                {
                    _totalRewardCount = int.Parse(reward[0]);
                    _receiveRewardCount = int.Parse(reward[1]);
                    string unReceiveDoIds = reward[2];
                    string[] unReceiveDoIdsArr = unReceiveDoIds.Split(',');
                    for (int i = 0; i < unReceiveDoIdsArr.Length; ++i)
                    {
                        var unReceiveDoId = unReceiveDoIdsArr[i];
                        if (unReceiveDoId.Length > 0)
                        {
                            _unReceiveDoIdList.Add(unReceiveDoId);
                        }
                    }
                }
            }
        }

        private int _totalRewardCount;
        public int totalRewardCount
        {
            get { return _totalRewardCount; }
        }

        private int _receiveRewardCount;
        public int receiveRewardCount
        {
            get { return _receiveRewardCount; }
        }

        public void SetReceiveRewardCount(int number)
        {
            // This overwrites only the count parsed from Note and leaves the pending id list
            // untouched.
            _receiveRewardCount = number;
        }

        private List<string> _unReceiveDoIdList = new List<string>();
        public List<string> unReceiveDoIdList
        {
            get { return _unReceiveDoIdList; }
        }
    }

    public class BoCakeResultInfo
    {
        public uint result;
        public BoCakeResult Type;
        public uint RewardId;
        /// <summary>
        /// DiceIndex starts empty for each result and is filled by the code that builds it.
        /// </summary>
        public List<int> DiceIndex = new List<int>();

        public int ReceiveId;
    }
}
