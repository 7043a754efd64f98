/*
 * Describes a reward by its type plus coin, diamond and lottery numbers, and carries a list of
 * further rewards.
 */
using System;
using System.Collections.Generic;

namespace QWData
{
    public class PrizePoolWarRewardModel
    {
        public RewardType Type { get; set; }
        public uint CoinNumber { get; set; }
        public uint DiamondNumber { get; set; }
        public uint LotteryNumber { get; set; }

        /// <summary>
        /// Starts empty, and the property has no setter, so callers fill this list in place.
        /// </summary>
        private List<PrizePoolWarOtherRewardModel> _otherRewardList = new List<PrizePoolWarOtherRewardModel>();
        public List<PrizePoolWarOtherRewardModel> OtherRewardList
        {
            get { return _otherRewardList; }
        }

    }
}
