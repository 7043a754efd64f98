/*
 * Holds the client state of a recharge rebate event: a status flag, begin and end times, and a
 * list of rebate tiers parsed from JSON, each with its own per-day entries. The setters fill the
 * singleton, OnLogin resets it through Clear, and Available and CountDown use the stored times and
 * status to decide whether the event is running. RechargeFundModel works out claimed coins,
 * remaining days and whether anything can be claimed by scanning its RechargeFundDayModel entries.
 */
using System;
using System.Collections.Generic;
using LitJson;
using QWLib;
using QWPacket;

namespace QWData
{
    /// <summary>
    /// 充值返利数据
    /// </summary>
    public class DataRechargeFund : DataModule<DataRechargeFund>
    {
        /// <summary>
        /// A value of 1 makes Available return false whatever the times are, and CountDown sets it
        /// to 1 once the end time has passed.
        /// </summary>
        private int _status;
        private DateTime _beginTime;
        private DateTime _endTime;
        private List<RechargeFundModel> _fundList = new List<RechargeFundModel>();

        public void SetStatus(int status)
        {
            _status = status;
        }

        public void SetBeginTime(string beginTime)
        {
            // DateTime.Parse reads the string with the current culture and throws FormatException
            // on text it cannot parse, leaving the old value in place.
            _beginTime = DateTime.Parse(beginTime);
        }

        public string BeginTime
        {
            get
            {
                // Only the date is shown, as a four-digit year, month and day joined by dots; the
                // time of day is dropped.
                return _beginTime.ToString("yyyy.MM.dd");
            }
        }
        public void SetEndTime(string endTime)
        {
            _endTime = DateTime.Parse(endTime);
        }

        public string EndTime
        {
            get
            {
                return _endTime.ToString("yyyy.MM.dd");
            }
        }

        public List<RechargeFundModel> FundList
        {
            get { return _fundList; }
        }

        public override void OnLogin()
        {
            base.OnLogin();
            // Clear runs after base.OnLogin, so every login starts from the reset state below.
            Clear();
        }

        public override void Clear()
        {
            base.Clear();
            _status = 0;
            // Setting begin and end to the same instant makes Available false afterwards, because
            // now cannot be both after and before it, until new times are set.
            _beginTime = DateTime.Now;
            _endTime = DateTime.Now;
            _fundList.Clear();
        }

        /// <summary>
        /// 是否在活动时间内
        /// </summary>
        public bool Available()
        {
            if (_status == 1)
            {
                return false;
            }
            DateTime now = DateTime.Now;
            // Both bounds are exclusive, so at exactly the begin or end instant the event counts
            // as unavailable.
            return (now > _beginTime && now < _endTime);
        }

        /// <summary>
        /// 剩余活动倒计时
        /// </summary>
        public string CountDown()
        {
            if (!Available())
            {
                // Side effect: once the event has ended, status is latched to 1, so later calls
                // stay unavailable even if the times change.
                if (DateTime.Now >= _endTime) _status = 1;
                return "00:00:00";
            }
            var time = _endTime - DateTime.Now;
            // Days are folded into the hour field, so hours can exceed 23: 1 day, 2 hours, 3
            // minutes and 4 seconds left prints "26:03:04".
            return string.Format("{0:D2}:{1:D2}:{2:D2}", time.Days * 24 + time.Hours, time.Minutes, time.Seconds);
        }
    }

    /// <summary>
    /// 充值返利概要数据
    /// </summary>
    public class RechargeFundModel
    {
        private uint _rechargeID;
        private string _name;
        private uint _rmb;
        /// <summary>
        /// Holds the raw percentage that Rebate formats, e.g. 15 becomes "15%".
        /// </summary>
        public int _rebate;
        private int _status;
        private List<RechargeFundDayModel> _list;

        /// <summary>
        /// One entry of the recharge_fund_list reply's itemlist, keys in the recharge server's
        /// snake_case; "list" holds the days.
        /// </summary>
        public RechargeFundModel(JsonData data)
        {
            _rechargeID = data.GetUInt("recharge_id");
            _name = data.GetString("name");
            _rmb = data.GetUInt("rmb");
            _rebate = data.GetInt("rebate");
            _status = data.GetInt("status");
            _list = new List<RechargeFundDayModel>();
            JsonData days = data.GetJsonData("list");
            // When "list" is null or not an array, the day list stays empty, so ReceivedCoin and
            // RemainedDays return 0 and CanReceive returns false.
            if (days != null && days.IsArray)
            {
                for (int i = 0; i < days.Count; i++)
                {
                    _list.Add(new RechargeFundDayModel(days[i]));
                }
            }
        }

        public uint RechargeID
        {
            get { return _rechargeID; }
        }

        public string Name
        {
            get { return _name; }
        }

        public uint RMB
        {
            get { return _rmb; }
        }

        public string Rebate
        {
            get { return _rebate + "%"; }
        }

        /// <summary>
        /// 0:未领取完，1：已经领取完
        /// </summary>
        public int Status
        {
            get { return _status; }
        }

        public List<RechargeFundDayModel> RechargeFundDayList
        {
            get { return _list; }
        }

        /// <summary>
        /// 已领取钻石
        /// </summary>
        public int ReceivedCoin()
        {
            int sum = 0;
            for (int i = 0; i < _list.Count; i++)
            {
                var item = _list[i];
                // Only claimed days count: coins 10, 20 and 30 with statuses 1, 1 and 0 give 30.
                if (item.Status == 1)
                {
                    sum += item.Coin;
                }
            }
            return sum;
        }

        /// <summary>
        /// 剩余天数
        /// </summary>
        public int RemainedDays()
        {
            int sum = 0;
            for (int i = 0; i < _list.Count; i++)
            {
                var item = _list[i];
                // Any status other than 1 counts as remaining, so statuses 1, 0 and 0 give 2.
                if (item.Status != 1)
                {
                    sum++;
                }
            }
            return sum;
        }

        public bool CanReceive()
        {
            for (int i = 0; i < _list.Count; i++)
            {
                var item = _list[i];
                // Unlike RemainedDays, only status 0 counts here, so a day with another value
                // besides 1 is remaining but not claimable; the scan returns at the first match.
                if (item.Status == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 充值返利每天数据
    /// </summary>
    public class RechargeFundDayModel
    {
        private int _day;
        private int _coin;
        private int _status;

        public RechargeFundDayModel(JsonData data)
        {
            _day = data.GetInt("day");
            _coin = data.GetInt("coin");
            _status = data.GetInt("status");
        }

        public int Day
        {
            get { return _day; }
        }
        public int Coin
        {
            get { return _coin; }
        }
        /// <summary>
        /// 状态 0=还没领取 1=已领取
        /// </summary>
        public int Status
        {
            get { return _status; }
        }
    }
}
