/*
 * Holds one leaderboard row: a player's uin, nickname, head picture and coin count.
 */
namespace QWData
{
    public class MinesweeperRankModel
    {
        public uint Uin { get; set; }
        public string NickName { get; set; }
        public string HeadPic { get; set; }
        public uint Coin { get; set; }
    }
}
