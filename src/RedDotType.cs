/// <summary>
/// 红点的种类
/// </summary>
public enum RedDotType
{
    /// <summary>
    /// Values from 13 to 66 match the OpActivityType numbers for the same activities, and the
    /// button types start at 100.
    /// </summary>
    None = 0,

    BoCakeActivity = 13, //赔率翻倍

    /// <summary>
    /// These take 15 to 17, the same values as the CheckInGame types in OpActivityType.
    /// </summary>
    CheckInGameGold = 15, //游戏内签到金币
    CheckInGameDiamond = 16, //游戏内签到钻石
    CheckInGameLottery = 17, //游戏内签到抽奖，

    /// <summary>
    /// These take 18 and 19, the same values as PrizePoolWarLower and PrizePoolWarHigher.
    /// </summary>
    JackpotWarPrimary = 18, //奖池战初级
    JackpotWarAdvanced = 19, //奖池战高级

    /// <summary>
    /// Takes 66, the same value as LoginTurntableV2.
    /// </summary>
    Turnplate2 = 66, //第二套转盘的活动的红点提示

    MailButton = 100, //左上角邮件
    ActivityButton = 101, //右上角活动
    FreeCoinButton = 102, //领金币
    /// <summary>
    /// The value 103 is skipped.
    /// </summary>
    CheckInGameButton = 104, //游戏内签到
    JackpotWarButton = 105, //奖池战

    JackpotWarPrimaryWin = 106, //奖池战初级 获取奖励红点
    JackpotWarPrimaryBox = 107,

    JackpotWarAdvancedWin = 108, //奖池战高级 获取奖励红点
    JackpotWarAdvancedBox = 109,

    DailyTask2 = 110,    //天天任务2.0
    DailyTask2_Box = 111,   //天天任务2.0 => 开宝箱
    DailyTask2_Turnplate = 112,   //天天任务2.0 => 转装置

    /// <summary>
    /// Takes 100001, so it is above 100000.
    /// </summary>
    ActivtyPrizeDraw = 100001, //活动抽奖 老虎机

    RechargeFund = 202,//充值基金

    /// <summary>
    /// MAX is 100 times 10000, which is 1000000.
    /// </summary>
    MAX = 100 * 10000
}
