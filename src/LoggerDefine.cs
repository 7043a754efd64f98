using UnityEngine;
using System.Runtime.CompilerServices;

/// <summary>
/// Event names that writers receive; the Alnonix constants hold the values "Pay..." as written, so
/// writers match on those strings.
/// </summary>
public class LoggerType
{
	//SDK初始化
    public const string InitSDk = "InitSDk";
    //注册
    public const string Register = "Register";
    //登录
    public const string Login = "Login";
    //退出
    public const string Logout = "Logout";

	//充值开始
    public const string AlnonixStart = "PayStart";
    //充值成功
    public const string AlnonixSucced = "PaySucced";
    //充值失败
    public const string AlnonixFailed = "PayFailed";
    //充值取消
    public const string AlnonixCancel = "PayCancel";
    //绑定
    public const string BindSucced = "BindSucced";

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LoggerType()
	{
		// Each instance calls into QPDllManager when it is built, even though only the constants
		// are used here.
		QPDllManager.helloworld.CTest();

	}
}

public class LoggerDefine
{
    /// <summary>
    /// Key names sent to writers; changing a value changes the field name in the logged data.
    /// </summary>
    public const string ALNONIX_ORDER_ID = "PAY_ORDER_ID";       //订单号
    public const string ALNONIX_IAPID = "PAY_IAPID";             //除第三方订单号外的其他能提供该充值请求唯一性标记的参数，如物品ID
    public const string ALNONIX_AMOUNT = "PAY_AMOUNT";           //充值时所花费的金额数目
    public const string ALNONIX_CURRENCY_TYPE = "PAY_CURRENCY_TYPE";   //充值成功后所获得的货币类型，CNY（人名币）、USD（美元）、TWD（台币）、HKD（港元）
    public const string ALNONIX_OBDALIX_TYPE = "PAY_PAYMENT_TYPE";    //充值支付渠道，google（googleplay）、web（网页支付）、appstore（苹果appStore支付）
    /// <summary>
    /// The UIN key is sent as "role_id", not "UIN".
    /// </summary>
    public const string UIN = "role_id";             //	玩家平台账号，游戏中类似于uid、openid、k_player_id等
    public const string NICK = "NICK";         //玩家平台昵称
    public const string ITEM_NAME = "ITEM_NAME";     //玩家购买物品名称
    public const string ALNONIX_CHANNEL = "PAY_CHANNEL";      //充值渠道ios、android、en
    public const string MOBILE = "MOBILE";        //玩家绑定手机号
    public const string CLIENT_IP = "CLIENT_IP";    //	玩家IP
    public const string DEVICE_ID = "DEVICE_ID";    //	玩家设备id，如有多个参数用|进行分割	

	[MethodImpl(MethodImplOptions.NoInlining)]
	public LoggerDefine()
	{
		QPDllManager.helloworld.CTest();
	}
};
