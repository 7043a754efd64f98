/*
 * Declares the login states and login kinds, and the contract that logs in, logs out, switches
 * user and re-logs in automatically. It exposes the current successful account and the last
 * attempted account, and holds a received key used by the encrypt and decrypt helpers.
 */
using UnityEngine;
using ValbeRo;
namespace QWLib
{
	public enum LoginStatus
	{
		NotLoggedIn=0,
		Connetting,
		Landing,
		Loggedin
	};

	public enum LoginType
	{
		Type_Default = 0,
		Type_SDK = 1,
		Type_Multi = 2,
		Type_Sdk_Guest = 3,
		Type_Wechat = 4,
		/// <summary>
		/// WEIXIN is an alias of Type_Wechat, value 4.
		/// </summary>
		WEIXIN = Type_Wechat,
	};
	
	public interface ILoginManager
	{
		LoginStatus status { get;}
		
		ILoginAccount curSuccLoginAccount { get; }
		
		ILoginAccount lastTryLoginAccount { get; }
		
		/// <summary>
		/// Takes a concrete LoginAccount, while the properties expose ILoginAccount.
		/// </summary>
		void login(LoginAccount account);
		
		void Logout();
		
		bool canChangUser();
		
		void ChangeUser();
		
		void AutoRelogin();
		
		void RecvEncryptKey(string key);//加密用

        string EncryptData(string encryptString);
        string DecryptData(string stringToDecrypt);
	}
}
