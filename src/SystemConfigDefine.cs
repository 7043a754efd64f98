/// <summary>
/// 系统配置表字段描述
/// </summary>
public static class SystemConfigDefine
{
    /// <summary>
    /// 产品ID
    /// </summary>
    public const string PRODUCT = "Product";
    //游戏名称
    public const string APPNAME = "AppName";
    /// <summary>
    /// 来源ID
    /// </summary>
    public const string SOURCE = "Source";
    /// <summary>
    /// 渠道ID
    /// </summary>
    public const string CHANNEL = "Channel";
    /// <summary>
    /// 更新服务器地址
    /// </summary>
    public const string UPDATE_SERVER = "UpdateServer";
    /// <summary>
    /// 更新服务器2地址
    /// </summary>
    public const string UPDATE_SERVER_1 = "UpdateServer_1";
    /// <summary>
    /// 更新服务器端口
    /// </summary>
    public const string UPDATE_SERVER_PORTS = "UpdateServerPorts";
    /// <summary>
    /// 游戏服务器地址
    /// </summary>
    public const string GAME_SERVER = "GameServer";
    /// <summary>
    /// 游戏服务器2地址
    /// </summary>
    public const string GAME_SERVER_1 = "GameServer_1";
    /// <summary>
    /// 游戏服务器端口
    /// </summary>
    public const string GAME_SERVER_PORTS = "GameServerPorts";

    /// <summary>
    /// 充值服务器地址
    /// </summary>
    public const string RECHARGE_SERVER = "RechargeServer";
    /// <summary>
    /// 充值服务器2地址
    /// </summary>
    public const string RECHARGE_SERVER_1 = "RechargeServer_1";
    /// <summary>
    /// 充值服务器Https地址（用于支付）
    /// </summary>
    public const string RECHARGE_SERVER_HTTPS = "RechargeServerHttps";
    /// <summary>
    /// 充值服务器2Https地址（用于支付）
    /// </summary>
    public const string RECHARGE_SERVER_HTTPS_1 = "RechargeServerHttps_1";
    //https证书域名
    public const string HTTPS_DOMAIN = "HttpsDomain";

    /// <summary>
    /// 商城服务器
    /// </summary>
    public const string MALL_SERVER = "MallServer";
    /// <summary>
    /// 商城服务器端口
    /// </summary>
    public const string MALL_SERVER_PORT = "MallServerPort";
    /// <summary>
    /// DataEye ID
    /// </summary>
    public const string DATAEYE_ID = "DataEyeAppID";
    /// <summary>
    /// TalkingDataAppID
    /// </summary>
    public const string TALKING_DATA_APPID = "TalkingDataAppID";
    /// <summary>
    /// hTracking 应用ID
    /// </summary>
    public const string HTRACKING_APPNAME = "HTrackingAppName";
    /// <summary>
    /// IOS应用ID
    /// </summary>
    public const string APPLE_ID = "AppleID";
    /// <summary>
    /// IOS安装包目录，用于定向资源更新
    /// </summary>
    public const string IOS_PRODUCT_NAME = "IOSProductName";
    /// <summary>
    /// 公司版权申明
    /// </summary>
    public const string COPY_RIGHT = "CopyRight";
    /// <summary>
    /// 默认云号登陆标记
    /// </summary>
    public const string DEFAULT_YUN_FLAG = "DefaultYunFlag";
    /// <summary>
    /// 默认云号登陆群名称
    /// </summary>
    public const string DEFAULT_YUN_GROUP_NAME = "DefaultYunGroupName";
    /// <summary>
    /// 是否要上传头像
    /// </summary>
    public const string UPLOAD_HEAD_IMAGE = "UploadHeadImage";
    /// <summary>
    /// 模拟数据渠道
    /// </summary>
    public const string SIMULATION_SOURCE = "SimulationSource";
    /// <summary>
    /// 显示界面类型,0:无UI 1：普通UI 2：性感女郎
    /// </summary>
    public const string UI_TYPE = "UIType";
    /// <summary>
    /// GuangStat AppID
    /// </summary>
    public const string GUANG_STAT_APP_ID = "GuangStatAppID";
    /// <summary>
    /// 金币大厅分享服务器地址
    /// </summary>
    public const string SHARE_GAME_SERVER = "ShareGameServer";
    /// <summary>
    /// 金币大厅分享服务器地址
    /// </summary>
    public const string SHARE_VIEW_SERVER = "ShareViewServer";
    /// <summary>
    /// 微信登录服务器地址
    /// </summary>
    public const string WECHAT_LOGIN_SERVER = "WeChatLoginServer";
    /// <summary>
    /// 微信分享活动
    /// </summary>
    public const string IS_SHARE_PACKAGE = "IsSharePackage";
    /// <summary>
    /// 企业ID
    /// </summary>
    public const string ACCOUNT_SERVER = "AccountServer";
    /// <summary>
    /// 客服IP
    /// </summary>
    public const string SERVICE_ONLINE = "ServiceOnline";
    /// <summary>
    /// 事件服务器
    /// </summary>
    public const string TRACK_EVENT_SERVER = "TrackEventServer";
    /// <summary>
    /// 充值限额
    /// </summary>
    public const string PAYMENT_LIMIT = "PaymentLimit";
    /// <summary>
    /// 账号里赋值方式：主版本号.次版本号.修正版本号
    /// </summary>
    public const string HALL_VERSION = "HallVersion";
    /// <summary>
    /// 是否是刘海屏
    /// </summary>
    public const string IS_NOTCH_SCREEN = "IsNotchScreen";
}
