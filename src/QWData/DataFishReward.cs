/// <summary>
/// 钓鱼送奖券
/// </summary>
/// 
using System;
using UnityEngine;
using QWLib;

namespace QWData
{
    public class DataFishReward : DataModule<DataFishReward>
    {
        /// <summary>
        /// RecvQueryVipFishReward sets this ticket count, and FishRewardWindow reads it.
        /// </summary>
        public UInt32 FishRewardTicketNum { get; set; }
    }
}
