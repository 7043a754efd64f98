/*
 * Builds an account-query GET URL from client info and the given credentials, sends it with a
 * 10-second timeout, and parses the JSON "account" array into QueryAccountInfo records tagged with
 * the query type. For a login query, a failed request or a result of zero or one account logs in
 * straight away with the caller's LoginAccount marked as cached. Several accounts open
 * QueryAccountWindow so the player can choose one. For a reset query, zero or one account or a
 * failure raises Event_UI.OnSelectAccount instead. The window's choice comes back through
 * AccountLogin.
 */
using QWLib;
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using ValbeRo;

namespace QWLib {
public class QueryAccountManager : MonoManagerBase<QueryAccountManager, IQueryAccountManager>,IQueryAccountManager{
	//查询本地登录账号
	public bool QueryLoginAccount(LoginAccount account){
		return false;
	}

	//查询重置账号(只能输入手机号查询)
	public bool QueryResetAccount(string phoneNum){
		return false;
	}


	/// <summary>
	/// Every parameter is added with the third argument true. The password is encoded together with
	/// the account, and a reset query passes an empty password.
	/// </summary>
	string GetQueryUrl(string account, string passwd, QueryAccountType type){
		HttpGetMode mode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetQueryAccountUrl(), string.Empty);
		mode.AddParam ("deviceid", Singleton<ClientInfo>.Instance.deviceId,true);
		mode.AddParam ("phonenum", account, true);
		mode.AddParam ("pwd", ManagerBase<AccountManger, IAccountManger>.Instance.GetEncodePasswd(account,passwd), true);
		mode.AddParam("source", Singleton<ClientInfo>.Instance.source.ToString(), true);
		mode.AddParam ("channel", Singleton<ClientInfo>.Instance.channel, true);
		mode.AddParam ("type", ((int)type).ToString(), true);
		return mode.GetUrl (true);
	}

	/// <summary>
	/// A reply of the literal text "null" gives an empty array. Any exception, such as bad JSON or
	/// a missing "account" key, is only logged, and the entries parsed before it are still
	/// returned, so the list can be partial.
	/// </summary>
	QueryAccountInfo[] ParseAccountList(string returnMsg, QueryAccountType type){
		JsonData account = null;
		List<QueryAccountInfo> accountList = new List<QueryAccountInfo>();
		try{
			if (returnMsg != "null") {
				account = returnMsg.ToJsonData ();
				account = account["account"];
				for (int i = 0; i < account.Count; i++) {
					QueryAccountInfo info = new QueryAccountInfo ();
					JsonData tmpacc = account[i];
					info.nick = tmpacc.GetString ("nick");
					info.channel = tmpacc.GetString ("channel");
					info.source = tmpacc.GetUInt ("source");
					info.uin = tmpacc.GetUInt ("uin");
					info.coin = tmpacc.GetUInt ("coin");
					info.vip = tmpacc.GetUInt ("vip");
					info.type = type;
					accountList.Add (info);
				}
			}
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
		return accountList.ToArray ();
	}

	void ReqQueryReset(string phoneNum){
		string url = GetQueryUrl (phoneNum, string.Empty, QueryAccountType.ResetPwd);
		HttpClientManager.Instance.reqHttpGet (url, 10f, delegate(HttpResult ret, string returnMsg) {
			Debug.Log (returnMsg);
			if (ret == HttpResult.Succ) {
				var accountList = this.ParseAccountList (returnMsg, QueryAccountType.ResetPwd);
				// Exactly one match gets the typed phone number attached and is sent as the chosen
				// account.
				if (accountList.Length == 1) {
					QueryAccountInfo info = accountList [0];
					info.account = phoneNum;
					EventSystem.SendEvent (Event_UI.OnSelectAccount,info);
				} else if (accountList.Length == 0) {
					// With no match, an event is still raised, using a record built from the
					// client's own channel and source.
					QueryAccountInfo info = new QueryAccountInfo ();
					info.account = phoneNum;
					info.type = QueryAccountType.ResetPwd;
					info.channel = Singleton<ClientInfo>.Instance.channel;
					info.source = Singleton<ClientInfo>.Instance.source;
					EventSystem.SendEvent (Event_UI.OnSelectAccount,info);
				} else if(accountList.Length > 1) {
					int count = accountList.Length;
					for(int i=0;i<count;++i){
						accountList [i].account = phoneNum;
					}
					this.ShowSelectWindow(accountList, QueryAccountType.ResetPwd);
				}
			} else {
				// A failed request is handled like an empty result, so the UI still moves on with
				// the typed number.
				QueryAccountInfo info = new QueryAccountInfo ();
				info.source = Singleton<ClientInfo>.Instance.source;
				info.channel = Singleton<ClientInfo>.Instance.channel;
				info.account = phoneNum;
				info.type = QueryAccountType.ResetPwd;
				EventSystem.SendEvent (Event_UI.OnSelectAccount,info);
			}
		});
	}

	void ReqQueryLogin(LoginAccount account, QueryAccountType type){
		string url = GetQueryUrl (account.account, account.passwd, type);
		HttpClientManager.Instance.reqHttpGet (url, 10f, delegate(HttpResult ret, string returnMsg) {
			Debug.Log (returnMsg);
			if (ret == HttpResult.Succ) {
				var accountList = this.ParseAccountList(returnMsg, type);
				if(accountList.Length == 1){
					// The server's source and channel replace the caller's before login.
					account.source = accountList[0].source;
					account.channel = accountList[0].channel;
					account.isCache = true;
					LoginManager.Instance.login(account);
				}else if(accountList.Length == 0){
					account.isCache = true;
					LoginManager.Instance.login(account);
				}else if(accountList.Length > 1){
					// Only Mobile queries copy the typed credentials into each entry, so that
					// AccountLogin can later log in with the chosen one.
					if(type == QueryAccountType.Mobile){
						int count = accountList.Length;
						for(int i=0;i<count;++i){
							accountList[i].account = account.account;
							accountList[i].passwd = account.passwd;
						}
					}
					this.ShowSelectWindow(accountList, type);
				}
			} else {
				account.isCache = true;
				LoginManager.Instance.login(account);
			}
		});
	}

	void ShowSelectWindow(QueryAccountInfo[] accountList, QueryAccountType type){
		MessageNotify.Instance.hide ();
		QueryAccountWindow.QueryAccountWindowParam param = new QueryAccountWindow.QueryAccountWindowParam ();
		param.accountList = accountList;
		param.type = type;
		bool isReset = type == QueryAccountType.ResetPwd;
		// A reset query keeps a single window and passes true as the second argument, while login
		// queries replace all open windows.
		var winMode = isReset ? CreateWinMode.OnlyOne : CreateWinMode.ReplaceAll;
		WindowManager.AddWindow<QueryAccountWindow> (winMode, isReset, true, param);
	}

	public void AccountLogin(QueryAccountInfo account){
		// Does nothing when the record is null or destroyed.
		if (Extension.IsNullOrDestroyed (account))
			return;
		LoginAccount loginAccount = new LoginAccount ();
		// Guest records use initGuest and Mobile records copy their credentials. Other types keep
		// the LoginAccount defaults, apart from channel, source and the cache flag.
		if (account.type == QueryAccountType.Guest) {
			loginAccount.initGuest ();
		} else if(account.type == QueryAccountType.Mobile) {
			loginAccount.accountType = ACCOUNT_TYPE.MOBILE;
			loginAccount.account = account.account;
			loginAccount.passwd = account.passwd;
		}
		loginAccount.channel = account.channel;
		loginAccount.source = account.source;
		loginAccount.isCache = true;
		LoginManager.Instance.login (loginAccount);
	}
}
}
