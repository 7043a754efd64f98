using UnityEngine;

namespace QWLib
{
	public enum TrackEventType
	{
		/// <summary>
		/// Event categories, sent as their numeric values.
		/// </summary>
		Type_0  = 0,	//玩家产生
		Type_1	= 1,	//获取渠道
		Type_2  = 2,	//打开游戏
		Type_3  = 3,	//自动登录
		Type_4  = 4,	//登录
		Type_5  = 5,	//匹配机型
		Type_6	= 6,	//创建角色开始和结束
		/// <summary>
		/// Types 7 to 9 are recharge events that must be sent even when data is abnormal.
		/// </summary>
		Type_7  = 7,	//开始充值--数据异常必发打点
		Type_8  = 8,	//充值成功--数据异常必发打点
		Type_9	= 9,	//充值失败--数据异常必发打点
	}

    /// <summary>
    /// Each member name matches its numeric value, so the stored id is the number itself.
    /// </summary>
    public enum TrackEventID
    {
		/// <summary>
		/// Daily first recharge event.
		/// </summary>
		ID_9000000 = 9000000,//-每日首充（iOS独立包）

		/// <summary>
		/// The 9010xxx ids cover login steps against the channel and the game's own server.
		/// </summary>
		ID_9010001 = 9010001,	//- 游戏开始（玩家点击登录）
		ID_9010002 = 9010002,	//- 请求渠道登录
		ID_9010003 = 9010003,	//- 接受渠道登录成功回应
		ID_9010004 = 9010004,	//- 接受渠道登录失败回应
		ID_9010005 = 9010005,	//- 请求自身服务器验证登录信息
		ID_9010006 = 9010006,	//- 接受自身服务器验证登录成功回应
		ID_9010007 = 9010007,	//- 接受自身服务器验证登录失败回应
		ID_9010008 = 9010008,	//- 接受发送新角色数据成功回应
		/// <summary>
		/// The 9020xxx ids cover game start, channel config, account and WeChat steps.
		/// </summary>
		ID_9020001 = 9020001,	//- 打开游戏
		ID_9020002 = 9020002,	//- 读取渠道配置
		ID_9020003 = 9020003,	//- 渠道读取配置成功
		ID_9020004 = 9020004,	//- 渠道读取配置失败
		ID_9020005 = 9020005,	//- 登录
		ID_9020006 = 9020006,	//- 登录失败
		ID_9020007 = 9020007,	//- 发送新角色数据到渠道
		ID_9020008 = 9020008,	//- 创建角色
		ID_9020009 = 9020009,	//- 切换账户
		ID_9020010 = 9020010,	//- 退出账户
        ID_9020011 = 9020011,	//- 玩家点击断线重连
		ID_9020012 = 9020012,	//- 玩家选择断线重连(视频类游戏)
		ID_9020013 = 9020013,	//- 玩家微信授权
		ID_9020014 = 9020014,	//- 微信授权成功
		ID_9020015 = 9020015,	//- 微信授权失败
		ID_9020016 = 9020016,	//- 微信被拒绝授权
		ID_9020017 = 9020017,	//- 自动登录
		ID_9020018 = 9020018,	//- 自动登录失败
		ID_9020019 = 9020019,	//- 获取微信个人信息
		ID_9020020 = 9020020,	//- 获取微信个人信息成功
		ID_9020021 = 9020021,	//- 获取微信个人信息失败

		ID_9020022 = 9020022,	//- 微信登录授权
		ID_9020023 = 9020023,	//- 微信登录授权成功
		ID_9020024 = 9020024,	//- 微信登录授权失败
		ID_9020025 = 9020025,	//- 微信登录授权被拒绝
		ID_9020026 = 9020026,	//- 绑定微信
		ID_9020027 = 9020027,	//- 绑定微信成功
		ID_9020028 = 9020028,	//- 绑定微信失败

		ID_9020029 = 9020029,	//- 请求验证码() 失败
		/// <summary>
		/// The 9030xxx ids cover recharge start, success and failure.
		/// </summary>
		ID_9030001 = 9030001,	//- 开始充值
    	ID_9030002 = 9030002,	//- 充值成功
		ID_9030003 = 9030003,	//- 充值失败
		ID_9040001 = 9040001,	//- 发起注册
		ID_9050001 = 9050001,	//- 设置钱包密码 -增加一个是否设置钱包密码的登录status返回
		ID_9050002 = 9050002,	//- 转赠 -兑换使用
		ID_9050003 = 9050003,	//- 转赠 -
		/// <summary>
		/// The 9060xxx to 9090xxx ids cover the money tree activity and its chest reward.
		/// </summary>
		ID_9060001 = 9060001,	//- 发起摇钱树详情接口--浏览活动
		ID_9070001 = 9070001,	//- 发起摇钱树记录接口--单击
		ID_9080001 = 9080001,	//- 摇一摇发起操作摇钱树
		ID_9090001 = 9090001,	//- 开宝箱领奖--出彩票
	}


	/// <summary>
	/// Contract for sending analytics events.
	/// </summary>
	public interface ITrackEventManager
	{
        /// <summary>
        /// Activity tracking event.
        /// </summary>
        void TrackEventActivity();
        //事件前缀所有打点类型
        //游戏事件处理打点
        void TrackEvent(TrackEventType eventType,TrackEventID eventId);
        //游戏事件处理打点只发送事件
        void TrackEventSimple(TrackEventID eventId);

        //道具发送的时候
        void TrackEventTorpedo(TrackEventID eventId);
        //////渠道事件处理打点-------------------------------------
        //1.登录账号事件
        void TrackEventLogin(TrackEventID eventId);
        //2.注册账号事件
        void TrackEventRegister();

        //3.登录失败后登录账号失败事件
        void TrackEventLoginFailed(string errMsg);
        //4.退出账号事件
        void TrackEventLogout();
        //5.充值事件:通知收到从服务器
        void TrackEventPayStart(TrackEventID eventID,int rechargeId ,int price, string errMsg ="");
        //充值-success
        void TrackEventPaySuccess(int rechargeId,int price);
        //充值-failed
        void TrackEventPayFailed(int rechargeId,int price, string failedMsg);
        //充值-cancel
        void TrackEventPayCancel(int rechargeId, int price);

        //6.绑定账号事件
        void TrackEventBindPhone(string phone);
	}
}
