/*
 * Holds one history list entry: the period, the player's winning type, the prize number, two
 * reward values and an availability flag.
 */
namespace QWData
{
    public class HistoryListItemModel
    {
        public uint CurrentPeriod { get; set; }
        public WinningType PlayerWinningType { get; set; }
        public uint PrizeNumber { get; set; }
        public uint Reward1 { get; set; }
        public uint Reward2 { get; set; }
        public bool Available { get; set; }
    }
}
