/// <summary>开关定义</summary>
public enum SwitchDefine
{
    // 禁止此开关
    Forbit = -1,
    //保留
    None = 0,

    /// <summary>
    /// Values are ids matched against switch data, not a dense range: related switches share a
    /// hundred-block, such as 3500 and 3501, 3503, 3504.
    /// </summary>
    SHOP_BUTTON = 1200,           //商城按钮
    IOS_CHARGE_SWITCH = 1204,   //IOS充值开关

    TICKET = 1300,//话费券开关
    TICKET_EXCHANGE = 1500,//兑换开关

    /// <summary>
    /// Obsolete with error=true makes any use a compile error, so the id stays reserved; do not
    /// reuse 1100 for a new switch.
    /// </summary>
    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVIRY_BUTTON = 1100,      //活动按钮
    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_TICKET_TOGGLE = 1101,  //话费券活动开关

    RANK_BUTTON = 1400,           //排行榜按钮

    [System.Obsolete("This define is obsolete by 7650", true)]
    CDKey_TOGGLE = 1103,         //CDK开关

    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_SIGN_IN = 1105,//签到活动

    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_LUCKY_CAT = 1106,//福神活动
    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_LOGIN = 1107,//首次登陆活动
    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_PRIZE_DRAW = 1108,//抽奖活动
    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_SINGLE_RECHARGE = 1109, //单笔充值
    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_RECHARGE = 1110, //总充值

    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_FISHCOLLECTION = 1111, //捕鱼收集活动

    [System.Obsolete("This define is obsolete by 7650", true)]
    ACTIVITY_GOLD = 1112,           //财神活动入口

    VIP_BUTTON = 1800,           //VIP按钮
    DIAMOND = 1900,              //钻石按钮
    /// <summary>
    /// This id sits far outside its neighbours' range, so never assume the members are ordered or
    /// contiguous.
    /// </summary>
    DIAMOND_EXCHANGE = 10002,    //钻石兑换
    [System.Obsolete("This define is obsolete by 7650", true)]
    FISHING_MAN_BUTTON = 1600,   //渔民计划按钮

    BAG_BUTTON = 2000,           //背包按钮
    MAIL_BUTTON = 2100,          //邮件按钮
    CHANGE_ACCOUNT = 2400,       //切换账号按钮
    USER_LEVEL = 2402,       //用户等级按钮
    [System.Obsolete("This define is obsolete by 7650", true)]
    FREE_COIN = 3700,   //免费金币获取开关

    TICKET_FISH = 2600, //话费券捕鱼场开关

    BULLET_SWITCH = 3000, // 子弹切换开关

    CHECK_IN = 3100,//签到开关
    DAILY_TASK = 3200,//每日任务开关
    REAL_NAME = 3500,//实名认证开关
    REAL_NAME_NOTIFY = 3503,       //强制提示实名认证
    REAL_NAME_CLOSE_BUTTON = 3504, //强制提示实名认证右上角关闭按钮
    REAL_NAME_RECHARGE = 3501,     //充值优惠弹窗提示
    NOVICEPACKS = 3800,          //新手礼包
    SERVICE_BUTTON = 4500,       //客服按钮
    SERVICE_ONLINE = 4501,       //客服在线状态开关

    /// <summary>
    /// Ids of seven digits fit easily in the default int underlying type; keep new ids below
    /// 2147483647.
    /// </summary>
    AD_NOTIFY = 1503001,         //是否开启广告
    WEB_CLIENT = 1503002,        //是否显示网页client
    HTTPS = 1503003,              //是否支持https

    [System.Obsolete("This define is obsolete by 7650", true)]
    VIPTABLEROOM = 18000,       // vip包桌服务器开关

    [System.Obsolete("This define is obsolete by 7650", true)]
    NEW_MATCH = 175000,         // 新比赛开关
    VISION_SWITCH = 1504100,    //隐藏开关
    SERVICE_OFF_NOTICE = 1504200,   //客服离线公告开关

    [System.Obsolete("This define is obsolete by 7650", true)]
    MONTH_CARD = 1504800,       //月卡开关
    BARBETTE = 1504501,         //炮台头像框开关
    HEAD_CUSTOM = 4200,         //自定义头像开关
    GUN_RATE_LIMIT = 1506000,   //加减炮倍率限制
    CHECK_SKINS = 1506100,      //高倍检车
    THEME_EFFECTS = 1506200,     //京剧头像框3特效开关
    FISHING_SKILLS = 1506500,    //玩法技能总开关
    TORPEDO=1506501,            //哪吒技能（鱼雷技能）
    GUN_EQUIP=1506502,         //龙息武器装备
    DAILY_PACKAGE=1506503,     //每日福利（满足条件领取元宝）
    NOVICEPACKS_V2=1506504,    //新手礼包v2(每个类型有个数商品任务)
    TORPEDO_QUTO=1506509,      //鱼雷技能配额
    /// <summary>
    /// 2601 to 2604 are scattered through the enum; check for duplicates before adding, because C#
    /// accepts two names with one value.
    /// </summary>
    GUESSING_FISH = 2601,//猜头鱼开关
    RED_BAG_FISH = 2602, //猜红包鱼开关
    CHEST_FISH = 2603, //皓月宝箱鱼开关
    PRIZE_POOL_WAR = 9000015,//主界面奖池争霸开关

    WECHAT_LOGIN_GUEST = 5002,//游客微信授权登录

    MINESWEEPER=9000016,//扫雷开关
    BOAT_FISH= 2604, //财神船鱼开关
    POINTS_DRAW = 9000017,//积分抽奖
    DAILY_TASK_2 = 9000018,//每日任务2
    GOD_OF_WEALTH_SESSION = 9000019,//财神大派送
    MORE_GAME = 9000020,//更多游戏
    GOLD_CALLING = 9000021, //金币召唤兽活动
    FISHING_HEGEMONY = 9000022,//捕鱼争霸入口
    PIRATE_SHIP = 9000023,//海盗船
    FISHING_COPY = 9000024,//捕鱼2.0版本副本化
    DRIFT_BOTTLE = 9000025,//漂流瓶大派送入口
    SEND_PROPEDO = 9000026,//赠送道具开关
    WECHAT_PASSED=5003,//微信登陆审核服开关
    RECHARGE_FUND=9000001,//大客户活动
    [System.Obsolete("This define is obsolete by 7650", true)]
    PRIZE_POOL=9000002,//将军招募倒计时奖池（控制客户端入口）

    FORCE_SWITCH_ROOM = 9000004,//捕鱼换桌
    NOTICE = 9000009,//大厅滚动公告
    CHECKINGAME = 9000010,//游戏内签到
    SUGGEST = 9000011,//玩家建议
    RECHARGE=9000012,// app下载送钱
    RECHARGE_ONCE = 9000013,//单笔充值送自选礼品
    THEME = 9000014,//京剧主题, 客户端现目前不用了
    FISHING = 9000005,//捕鱼场入口（临时入口）
    BOCAKE = 9000007,  //摇摇乐
    /// <summary>
    /// With no trailing comma, a member added after this one needs a comma here first.
    /// </summary>
    TURNTABLE = 9000008// 幸运大转盘
}
