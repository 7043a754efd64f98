/// <summary>
/// 3 is the sum of 1 and 2, listed as its own member.
/// </summary>
public enum OpActivityEnterType
{
    EnterActivityList = 1, // 在活动列表显示
    EnterHall = 2, // 在大公告版显示
    EnterActivityListAndHall = 3, // 在活动列表显示
    EnterGame = 4 // 在游戏界面显示
}
