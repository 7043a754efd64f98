/*
 * Pairs a reward identifier with a number for one extra reward entry.
 */
namespace QWData
{
    public class PrizePoolWarOtherRewardModel
    {
        public uint RewardId { get; set; }
        public uint Number { get; set; }
    }
}
