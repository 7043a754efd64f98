/*
 * Holds client-side state for the GoldCalling activity: two counters, a best flag, a reward list
 * and a result model. Init tags the activity type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QWPacket;
using QWLib;

namespace QWData
{
    //活动类
    public class DataGoldCalling : DataActivityBase<DataGoldCalling>
    {
        public override void Init()
        {
            base.Init();
            _opActivityType = OpActivityType.GoldCalling;
        }

        public UInt32 BestQualityNum { get; set; }
        public UInt32 LuckyCardNum { get; set; }

        /// <summary>
        /// The list and the result object are created once and have getters only, so callers fill
        /// them in place.
        /// </summary>
        private List<GoldCallingRewardModel> _rewardList = new List<GoldCallingRewardModel>();
        public List<GoldCallingRewardModel> RewardList { get { return _rewardList; } }

        private ResultModel _doResult = new ResultModel();
        public ResultModel DoResult { get { return _doResult; } }

        public bool IsBest { get; set; }
    }
}
