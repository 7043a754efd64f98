/*
 * Declares the SDK payment result codes and channels, a payment interface for each channel, and
 * the SDK contract. The contract covers reading config, init, channel login, role reporting,
 * logout, exit and user switching.
 */
using UnityEngine;
using LitJson;
using FishStructs;

namespace QWLib
{
	public enum SDKAlnonixResult
	{
		Success=0,// 成功支付宝成功11  微信0成功
		/// <summary>
		/// Fail is -1, so the codes are not a contiguous range from 0.
		/// </summary>
		Fail=-1, // 支付失败
		Cancel=2//取消
	}

	public enum AlnonixChannel
	{
		Type_AlnonixApple = 3,			//IOS图子
		/// <summary>
		/// The channel values are explicit and sparse, 3 and 77.
		/// </summary>
		Type_AlnonixIAlnonixWeb = 77,		//图子H5
	}
    /// <summary>
    /// 渠道支付接口类
    /// </summary>
	public interface IAlnonix
	{
		bool alnonix(RechargeItem rechargeItem);
	}
	
	public interface ISdk
	{
		/// <summary>
		/// The index defaults to 0.
		/// </summary>
		IAlnonix getAlnonix(int index = 0);
		
		bool isChgUser{ get;set;}
		
		void ReadConfig();
		
		void  InitSdk();
		
		bool HasChannelLogin(string loginChannel = "");
		
		void Login(string loginChannel = "");
		
		void UpdateRoleDate ();	//渠道打点，角色打点
		
		bool HasChannelExitGame();
		
		void LoginOut();//退出账号
		
		void ExitGame ();
		
		void ChangeUser();//切换账户
	}
}
