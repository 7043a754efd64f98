/*
 * Groups a reward type, a coin number and a string reward identifier.
 */
using System;

namespace QWData
{
    public class RewardModel
    {
        private RewardType Type { get; set; }
        private uint CoinNumber { get; set; }
        private string RewardId { get; set; }

    }
}
