/*
 * Holds the single reward identifier for one prize pool reward item.
 */
using UnityEngine;


namespace QWData
{
    public class PrizePoolRewardItemModel
    {
        /// <summary>
        /// 奖品Id
        /// </summary>
        public uint RewardId;
    }
}
