/*
 * Holds the client-side state of a prize pool war activity: the matching activity record, timing
 * and period values, and lists of buttons, rewards, numbers, chests, winners, history and recharge
 * entries. The activity record comes from DataOpActivity's OpActivityList, either by the type
 * given to UpdateInfo or lazily in the opActivityInfoModel getter. Most item models fill their
 * fields from underscore-separated strings through their Set methods. The module returns its lists
 * and reward object by reference, so callers fill and clear them in place.
 */
using System.Collections.Generic;
using static QWLib.Utility;

namespace QWData
{
    public class DataPrizePoolWar : DataModule<DataPrizePoolWar>
    {
        #region PrivateProperty

        /// <summary>
        /// Assigned only by UpdateInfo. The lazy lookup in opActivityInfoModel does not touch it,
        /// so it can disagree with the Type of the cached record the getter found.
        /// </summary>
        private OpActivityType _opActivityType;
        /// <summary>
        /// Cached activity record, which may be null. UpdateInfo overwrites it and the
        /// opActivityInfoModel getter refills it; ActivityId reads it without refilling.
        /// </summary>
        private OpActivityInfoModel _opActivityInfoModel;
        private List<ButtonItemModel> _buttonsList = new List<ButtonItemModel>();
        private List<RewardsItemModel> _rewardsList = new List<RewardsItemModel>();

        private long _nextBeginTime;
        private long _stopTime;
        private long _lotteryTime;
        private uint _currentPeriod;
        private uint _currentPool;
        private uint _prizeNumber;

        private List<MyNumberModel> _myNumbers = new List<MyNumberModel>();
        private List<BattleChestItemModel> _battleChests = new List<BattleChestItemModel>();
        private List<WinningListItemModel> _winningList = new List<WinningListItemModel>();
        private List<HistoryListItemModel> _historyList = new List<HistoryListItemModel>();
        /// <summary>
        /// Uses the same item type as _historyList, so both lists can be filled from the same kind
        /// of entry.
        /// </summary>
        private List<HistoryListItemModel> _unreceiveList = new List<HistoryListItemModel>();
        private List<PrizePoolWarRechargeModel> _prizePoolWarRechargeList = new List<PrizePoolWarRechargeModel>();
        /// <summary>
        /// Created once and never replaced because no setter exists, so updates must go into this
        /// instance's members.
        /// </summary>
        private PrizePoolWarRewardModel _prizePoolWarReward = new PrizePoolWarRewardModel();
        #endregion

        #region PublicProperty

        public OpActivityType    opActivityType
        {
            get { return _opActivityType; }
        }

        /// <summary>
        /// Returns the cached record and searches only when it fails IsNullOrDestroyed. The higher
        /// variant is tried before the lower one. For example, if OpActivityList holds only a
        /// PrizePoolWarLower entry, the first List.Find returns null, the second finds that entry,
        /// and it stays cached for later calls.
        /// </summary>
        public OpActivityInfoModel    opActivityInfoModel
        {
            get
            {
                if (_opActivityInfoModel.IsNullOrDestroyed())
                {
                    _opActivityInfoModel =DataModule<DataOpActivity>.Instance.OpActivityList.Find(
                        o => o.Type == OpActivityType.PrizePoolWarHigher);
                }

                if (_opActivityInfoModel.IsNullOrDestroyed())
                {
                    _opActivityInfoModel =DataModule<DataOpActivity>.Instance.OpActivityList.Find(
                        o => o.Type == OpActivityType.PrizePoolWarLower);
                }

                return _opActivityInfoModel;
            }
        }

        public string helpContent;

        /// <summary>
        /// When no entry matches, List.Find returns null and the cache is cleared. ActivityId then
        /// yields 0, while opActivityInfoModel still falls back to the higher or lower lookup.
        /// </summary>
        public void UpdateInfo(OpActivityType type)
        {
            _opActivityType = type;
            _opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == type);
        }

        /// <summary>
        /// Reads the field instead of the opActivityInfoModel getter, so it returns 0 until
        /// UpdateInfo or that getter has cached a record.
        /// </summary>
        public uint ActivityId
        {
            get
            {
                if (!_opActivityInfoModel.IsNullOrDestroyed())
                {
                    return _opActivityInfoModel.ActivityId;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Exposes the stored list itself, not a copy, so callers that modify it change the module
        /// state.
        /// </summary>
        public List<ButtonItemModel> ButtonsList
        {
            get
            {
                return _buttonsList;
            }
        }

        public List<RewardsItemModel> RewardsList
        {
            get
            {
                return _rewardsList;
            }
        }

        public long NextBeginTime
        {
            get
            {
                return _nextBeginTime;
            }
            set
            {
                _nextBeginTime = value;
            }
        }

        public long StopTime
        {
            get
            {
                return _stopTime;
            }
            set
            {
                _stopTime = value;
            }
        }

        public long LotteryTime
        {
            get
            {
                return _lotteryTime;
            }
            set
            {
                _lotteryTime = value;
            }
        }

        public uint CurrentPeriod
        {
            get
            {
                return _currentPeriod;
            }
            set
            {
                _currentPeriod = value;
            }
        }

        public uint CurrentPool
        {
            get
            {
                return _currentPool;
            }
            set
            {
                _currentPool = value;
            }
        }

        public uint PrizeNumber
        {
            get {
                return _prizeNumber;
            }
            set {
                _prizeNumber = value;
            }
        }

        public List<MyNumberModel> MyNumbers
        {
            get
            {
                return _myNumbers;
            }
        }

        public List<BattleChestItemModel> BattleChests
        {
            get
            {
                return _battleChests;
            }
        }

        public List<WinningListItemModel> WinningList
        {
            get
            {
                return _winningList;
            }
        }

        public List<HistoryListItemModel> HistoryList
        {
            get
            {
                return _historyList;
            }
        }

        public List<HistoryListItemModel> UnreceiveList
        {
            get
            {
                return _unreceiveList;
            }
        }

        public List<PrizePoolWarRechargeModel> PrizePoolWarRechargeList
        {
            get {
                return _prizePoolWarRechargeList;
            }
        }

        /// <summary>
        /// Only a getter is offered, so callers keep the same reward object for the module's
        /// lifetime.
        /// </summary>
        public PrizePoolWarRewardModel PrizePoolWarReward
        {
            get {
                return _prizePoolWarReward;
            }
        }
        #endregion
    }

    #region ButtonItemModel

    /// <summary>
    /// Level, Rewards and Status have no setters and change only through SetButtonStatus.
    /// </summary>
    public class ButtonItemModel
    {
        private uint _level;
        private uint _rewards;
        private uint _status;
    
        public uint Level
        {
            get
            {
                return _level;
            }
        }
                
        public uint Rewards
        {
            get
            {
                return _rewards;
            }
        }
      
        public uint Status
        {
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Expects "level_rewards_status". For example, "3_500_1" gives Level 3, Rewards 500 and
        /// Status 1.
        /// </summary>
        public void SetButtonStatus(string data)
        {
            string[] s = data.Split('_');
            // Fewer than three parts leaves every field unchanged, and parts beyond the third are
            // ignored.
            if (s.Length >= 3)
            {
                // uint.Parse throws on text that is not a number, including negative values.
                // Assignments run in order, so a failure on s[2] leaves _level and _rewards
                // already updated.
                _level = uint.Parse(s[0]);
                _rewards = uint.Parse(s[1]);
                _status = uint.Parse(s[2]);
            }
        }
    }

    #endregion

    #region RewardsItemModel

    /// <summary>
    /// Properties are read-only and are set only by SetRewardsItem.
    /// </summary>
    public class RewardsItemModel
    {
        private WinningType _playerWinningTyep;
        private uint _number;
        private uint _reward1;
        private uint _reward2;

        public WinningType PlayerWinningType
        {
            get
            {
                return _playerWinningTyep;
            }
        }
                
        public uint Number 
        {
            get
            {
                return _number;
            }
        }
                
        public uint Reward1
        {
            get
            {
                return _reward1;
            }
        }
                
        public uint Reward2
        {
            get
            {
                return _reward2;
            }
        }

        /// <summary>
        /// Expects "type_number_reward1_reward2". For example, "2_7_100_50" gives Number 7, Reward1
        /// 100 and Reward2 50. The leading int goes to EnumTool.GetEnumValue with
        /// WinningType.Unknow as its second argument. Input with fewer than four parts changes
        /// nothing.
        /// </summary>
        public void SetRewardsItem(string data)
        {
            string[] s = data.Split('_');
            if (s.Length >= 4)
            {
                // The first part goes through int.Parse rather than uint.Parse, so a negative type
                // code parses here instead of throwing.
                _playerWinningTyep = EnumTool.GetEnumValue(int.Parse(s[0]),WinningType.Unknow);
                _number = uint.Parse(s[1]);
                _reward1 = uint.Parse(s[2]);
                _reward2 = uint.Parse(s[3]);
            }
        }
    }

    #endregion

    #region BattleChestItemModel

    /// <summary>
    /// Unlike the other fields, index has a public setter and is not filled by SetBattleChest, so
    /// callers assign it separately, for instance as the chest's position in the list.
    /// </summary>
    public class BattleChestItemModel
    {
        private int _index;
        private uint _schedule;
        private uint _condition;
        private uint _rewards;
        private uint _otherReward;
        private bool _available;

        public int index
        {
            get
            {
                return _index;
            }
            set
            {
                _index =  value;
            }
        }
        
        public uint Schedule
        {
            get
            {
                return _schedule;
            }
        }
                
        public uint Condition
        {
            get
            {
                return _condition;
            }
        }
                
        public uint Rewards
        {
            get
            {
                return _rewards;
            }
        }

        public uint OtherReward
        {
            get
            {
                return _otherReward;
            }
        }

        public bool Available
        {
            get
            {
                return _available;
            }
        }

        /// <summary>
        /// Expects five parts: schedule, condition, rewards, other reward and an availability flag.
        /// For example, "10_20_300_40_1" gives Schedule 10, Condition 20, Rewards 300, OtherReward
        /// 40 and Available true. Fewer than five parts leaves the chest unchanged.
        /// </summary>
        public void SetBattleChest(string data)
        {
            string[] s = data.Split('_');
            if (s.Length >= 5)
            {
                _schedule = uint.Parse(s[0]);
                _condition = uint.Parse(s[1]);
                _rewards = uint.Parse(s[2]);
                _otherReward = uint.Parse(s[3]);
                // Only a flag of exactly 1 makes the chest available. Values such as 0 or 2 give
                // false, while a negative or non-numeric flag throws in uint.Parse after the first
                // four fields are already set.
                _available = uint.Parse(s[4]) == 1 ? true : false;
            }
        }
    }

    #endregion

    #region WinningListItemModel

    /// <summary>
    /// Unlike the other item models, this one has no parsing method. Every property is publicly
    /// settable, so callers build each winner entry field by field.
    /// </summary>
    public class WinningListItemModel
    {
        private uint _currentPeriod;
        private WinningType _playerWinningType;
        private uint _uin;
        private string _headPic;
        private uint _times;
        private uint _prizeNumber;
        private uint _reward1;
        private uint _reward2;
        private uint _vip;

        public uint CurrentPeriod
        {
            get
            {
                return _currentPeriod;
            }
            set
            {
                _currentPeriod = value;
            }
        }
        
        public WinningType PlayerWinningType
        {
            get
            {
                return _playerWinningType;
            }
            set
            {
                _playerWinningType = value;
            }
        }
                
        public uint Uin
        {
            get
            {
                return _uin;
            }
            set
            {
                _uin = value;
            }
        }
                
        /// <summary>
        /// Stored as given with no check, so it stays null until a caller assigns it.
        /// </summary>
        public string HeadPic
        {
            get
            {
                return _headPic;
            }
            set
            {
                _headPic = value;
            }
        }
                
        public uint Times
        {
            get
            {
                return _times;
            }
            set
            {
                _times = value;
            }
        }
                
        public uint PrizeNumber
        {
            get
            {
                return _prizeNumber;
            }
            set
            {
                _prizeNumber = value;
            }
        }
                
        public uint Reward1
        {
            get
            {
                return _reward1;
            }
            set
            {
                _reward1 = value;
            }
        }
                
        public uint Reward2
        {
            get
            {
                return _reward2;
            }
            set
            {
                _reward2 = value;
            }
        }
                
        public uint Vip 
        {
            get
            {
                return _vip;
            }
            set
            {
                _vip = value;
            }
        }
    }

    #endregion
}
