/// <summary>
/// 活动类型
/// </summary>
public enum OpActivityType
{
    /// <summary>
    /// -1 marks an unknown type, sitting below OperateActivity at 0.
    /// </summary>
    Unknow = -1,
    /// <summary>
    /// Values match fixed numbers, and some are skipped, such as 4, 5 and 21 to 64.
    /// </summary>
    OperateActivity = 0, // 运营活动
    CornucopiaRecharge = 1, // 聚宝盆充值
    CornucopiaLogin = 2, // 聚宝盆登录
    SingleRecharge = 3, // 单笔充值
    /// <summary>
    /// 寻宝
    /// </summary>
    Treasure = 6,
    /// <summary>
    /// 拍卖
    /// </summary>
    Auction = 7,
    /// <summary>
    /// 抽奖
    /// </summary>
    LotteryDraw = 8,
    /// <summary>
    /// From here the values continue from 9 up to 20.
    /// </summary>
    NewBee = 9, //萌新活动
    /// <summary>
    /// 每日充值
    /// 也是七日充值
    /// </summary>
    DailyRecharge = 10,
    /// <summary>
    /// 签到
    /// </summary>
    Sigin = 11,
    /// <summary>
    /// 鱼击大爆发
    /// </summary>
    FishJackpot = 12,

    /// <summary>
    /// MoonCake and LoginTurntable take the explicit values 13 and 14.
    /// </summary>
    MoonCake = 13, //中秋活动
    LoginTurntable = 14, //登录转盘

    /// <summary>
    /// 游戏内签到获取金币
    /// </summary>
    CheckInGameGold = 15,

    /// <summary>
    /// 游戏内签到获取钻石
    /// </summary>
    CheckInGameDiamond = 16,

    /// <summary>
    /// 游戏内签到抽奖
    /// </summary>
    CheckInGameLottery = 17,

    /// <summary>
    /// 奖池战初级
    /// </summary>
    PrizePoolWarLower = 18,

    /// <summary>
    /// 奖池战高级
    /// </summary>
    PrizePoolWarHigher = 19,

    /// <summary>
    /// 扫雷
    /// </summary>
    Minesweeper = 20,

    /// <summary>
    /// 鲨鱼捕猎
    /// </summary>
    PointsDraw = 65,

    /// <summary>
    /// 解锁的 第二套转盘
    /// </summary>
    LoginTurntableV2 = 66,

    /// <summary>
    /// 天天任务 2.0
    /// </summary>
    AcitonTypeDailytask2 = 67,

    /// <summary>
    /// 金币呼叫
    /// </summary>
    GoldCalling = 68,

    /// <summary>
    /// 骷髅海盗船
    /// </summary>
    PirateShip = 69
}
