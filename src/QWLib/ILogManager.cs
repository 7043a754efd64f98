/*
 * Declares the log levels and a logging contract. It combines a current level, an on/off switch
 * for each level and pluggable event writers with hooks that record SDK login, logout and bind
 * events, order requests and recharge outcomes.
 */
using UnityEngine;
using FishStructs;

namespace QWLib
{
	/// <summary>
	/// Values rise in declaration order, from Verbose at 0 to Error at 6.
	/// </summary>
	public enum LOG_LEVEL
	{
		Verbose=0,
		NetWork,
		Debug,
		Warn,
		Info,
		OperInfo,
		Error			//报错。最严重的log，尽量会弹窗
	};
	
	public interface ILogManager
	{
		LOG_LEVEL level{get; set;}
		
		/// <summary>
		/// A switch is set for one LOG_LEVEL at a time and is read back with GetLevelSwitch.
		/// </summary>
		void SetLevelSwitch(LOG_LEVEL level, bool flag);
		
		bool GetLevelSwitch(LOG_LEVEL level);
		
		/// <summary>
		/// Writers are added and removed by instance.
		/// </summary>
		void addEventWriter(IEventWriter writer);
		
		void removeEventWriter(IEventWriter writer);

        void InitSDK();//--老每日首充
        /// <summary>
        /// 登录成功后调用--老每日首充
        /// </summary>
        void LoginSucc();
        //登录失败--老每日首充
        void LoginFailed(string errMsg);
        //登出--老每日首充
        void Logout();
        //绑定--老每日首充
        void BindSucc();
        /// <summary>
        /// Order hooks. The failure variant takes an optional error message, which defaults to
        /// empty.
        /// </summary>
        void reqOrder(AlnonixItem data);
        void reqOrderFailed(AlnonixItem data,string errMsg="");
        //3.第三方请求图子的时候调用
        void alnonixStart(AlnonixItem data);

        //4.微信/支付宝支付成功
        void alnonixSucc(AlnonixItem data);
        /// <summary>
        /// Failure reports an AlnonixFailedType and an optional reason string.
        /// </summary>
        void alnonixFailed(AlnonixItem data, AlnonixFailedType type, string failReason = "");
        //记图子取消事件
        void alnonixCancel(AlnonixItem data);

        //连接被断开--老的打点事件
        void onDisconnect(string error = "");
	}
}
