/*
 * Plain field containers with no behaviour. UserInfo carries a player's id, vip, nick, picture and
 * signature, and UserPresentInfo carries present-giving counters and remaining daily limits.
 */
namespace QWData
{
    public class UserInfo
    {
        public uint uin;
        public uint vip;
        public string nick;
        public string pic;
        public string signature;
    }

    public class UserPresentInfo
    {
        public uint leftTotalTimes;
        public uint leftTodayTimes;
        public uint presentDailyMaxTimes;
        public uint presentSingleMaxPoint;
        public uint curLevelMaxPoint;
        public uint costPoint;
        public uint leftPresentPriceToday;
        public uint leftPointToday;
    }
}
