/*
 * Drives phone-number password reset and account registration through the verify-code server. Each
 * public request stores its inputs in fields, records a ReqType and opens a connection. OnConnect
 * then reads that ReqType and sends the matching socket message or HTTP request. Replies arrive
 * through OnRecvResetPwd, OnRecvRegisterAccount, OnRecvGetVerifyCodeResult or the HTTP callback,
 * and on success the stored credentials are used to log in. Because the stored fields are shared
 * state, a second request made before the connection opens overwrites the first.
 */
using System;
using QWPacket;
using LitJson;
using ValbeRo;

namespace QWLib
{
	/// <summary>
	/// Password reset payload. DoResetLogin later reuses its phoneNum, passwd, source and channel
	/// to log in.
	/// </summary>
	public class ReqResetPwdInfo
	{
		public string phoneNum;
		public string passwd;
		public string verifyCode;
		public string channel;
		public uint source;
	}

	/// <summary>
	/// Payload handed to VerifyCodeManager.GetVerifyCode when asking for a reset code.
	/// </summary>
	public class ReqVerifyCodeInfo
	{
		public string phoneNum;
		public string verifyCode;
		public string channel;
		public uint source;
	}

	public class PwdResetManager : ManagerBase<PwdResetManager, IPwdResetManager>, IPwdResetManager
	{
		/// <summary>
		/// Kept after the reply so DoResetLogin can log in with it. OnEnterHall does not clear it.
		/// </summary>
		private ReqResetPwdInfo _resetData = new ReqResetPwdInfo();
		private ReqVerifyCodeInfo _veriCodeData = new ReqVerifyCodeInfo();
		/// <summary>
		/// Registration inputs, read when the connection opens and cleared by OnEnterHall.
		/// </summary>
		private string _phoneNum = string.Empty;
		private string _pwd = string.Empty;
		private string _verifyCode = string.Empty;

		/// <summary>
		/// Tells OnConnect which request to send. When it is None, a connect event sends nothing.
		/// </summary>
		private ReqType _reqType = ReqType.None;
		private bool _bReqResetPwdVerifyCode;
		enum RecvVerifyCodeResult
		{
			Success = 0,
			WrongPhoneNum = -1,
			PhoneNumUnBinded = -2,
			Fail = -3,
		}

		enum ReqType
		{
			None = -1,

			ReqResetPwdVerifyCode = 0,
			ReqResetPwd = 1,
			ReqRegisterAccountVerifyCode = 2,
			ReqRegisterAccount = 3,
		}

		public PwdResetManager()
		{
		}
	
		/// <summary>
		/// Builds a fresh payload so values from an earlier call do not carry over. The code
		/// request itself goes out only after the connection opens.
		/// </summary>
		public void ReqResetPwdVerifyCode(string phoneNum)
		{
			_veriCodeData = new ReqVerifyCodeInfo();
			_veriCodeData.phoneNum = phoneNum;
			_veriCodeData.source = Singleton<ClientInfo>.Instance.source;
			_bReqResetPwdVerifyCode = true;
			_veriCodeData.channel = Singleton<ClientInfo>.Instance.channel;
			ConnectServer(ReqType.ReqResetPwdVerifyCode);
		}

		/// <summary>
		/// Uses the caller's payload as given, without filling source or channel.
		/// </summary>
		public void ReqResetPwdVerifyCode(ReqVerifyCodeInfo data)
		{
			_veriCodeData = data;
			ConnectServer(ReqType.ReqResetPwdVerifyCode);
		}

		private void ReqResetPwdVerifyCode()
		{
			ManagerBase<VerifyCodeManager, IVerifyCodeManager>.Instance.GetVerifyCode(ReqVerifyCodeType.FindPassWd, 
				_veriCodeData);
		}

		/// <summary>
		/// Ends the reset-code exchange by clearing the pending request and closing the connection.
		/// </summary>
		public void OnRecvGetVerifyCodeResult()
		{
			_bReqResetPwdVerifyCode = false;
			DisConnectServer();
		}

		public void ReqResetPwd(string phoneNum, string pwd, string verifyCode)
		{
			_resetData = new ReqResetPwdInfo();
			_resetData.passwd = pwd;
			_resetData.verifyCode = verifyCode;
			_resetData.phoneNum = phoneNum; 
			_resetData.source = Singleton<ClientInfo>.Instance.source;
			_resetData.channel = Singleton<ClientInfo>.Instance.channel;
			ConnectServer(ReqType.ReqResetPwd);
		}

		/// <summary>
		/// Runs from OnConnect and sends whatever _resetData holds at that moment.
		/// </summary>
		private void ReqResetPwd()
		{
			var msg = ReqMsgBase.GetNewItem<ReqResetPwd>();
			msg.Req(_resetData);
		}

		public void ReqResetPwd(ReqResetPwdInfo data)
		{
			_resetData = data;
			ConnectServer(ReqType.ReqResetPwd);
		}

		/// <summary>
		/// Closes the connection before reporting the result. A result of 0 raises the success
		/// event and logs straight in with the new password. Results -2 and -3 share one message,
		/// and any value outside 0 to -5 falls to the default message.
		/// </summary>
		public void OnRecvResetPwd(int result)
		{
			DisConnectServer();
			switch (result)
			{
				case 0:
				{
					EventSystem.SendEvent(Event_UI.OnResetPwdSuccess);
					DoResetLogin();
					break;
				}
				case -1:
				{
					MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(3040), null);
					break;
				}
				case -2:
				case -3:
				{
					MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010023), null);
					break;
				}
				case -4:
				{
					MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010014), null);
					break;
				}
				case -5:
				{
					MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(3007), null);
					break;
				}
				default:
				{
					MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010036), null);
					break;
				}
			}
		}

		private void DoResetLogin()
		{
			// Returns without logging in when the payload counts as null or destroyed.
			if (_resetData.IsNullOrDestroyed()) return; 
			// isCache is set here but not in DoLogin. chgUser is true when LoginManager already
			// holds a successful login.
			var loginAccount = new LoginAccount
			{
				account = _resetData.phoneNum,
				passwd = _resetData.passwd,
				isCache = true,
				accountType = ACCOUNT_TYPE.MOBILE,
				source = _resetData.source,
				channel = _resetData.channel,
				chgUser = !ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.IsNullOrDestroyed(),
			};
			ManagerBase<LoginManager, ILoginManager>.Instance.login(loginAccount);
			// Clears the registration fields and _reqType once login has been started.
			OnEnterHall();
		}

		public void ReqRegisterAccountVerifyCode(string phoneNum)
		{
			_phoneNum = phoneNum;
			ConnectServer(ReqType.ReqRegisterAccountVerifyCode);
		}

		private void ReqRegisterAccountVerifyCode()
		{
			// Registration codes go out as an HTTP GET with a 10-second timeout, yet the
			// verify-code connection is still opened before and closed after it.
			HttpGetMode http = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetRegisterAccountVerifyCodeUrl(), string.Empty);
			http.AddCommonParam();
			http.AddParam("countrycode", "84");
			http.AddParam("msisdn", _phoneNum);
			string url = http.GetUrl();
			SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, OnReqRegisterAccountVerifyCodeCallback);
		}

		private void OnReqRegisterAccountVerifyCodeCallback(HttpResult ret, string result)
		{
			DisConnectServer();

			// A failed HTTP call returns without any message to the user.
			if(ret != HttpResult.Succ) return;

			if(!result.IsNullOrEmpty())
			{
				JsonData jd = result.ToJsonData();
				if(jd != null)
				{
					string jdResult = jd.GetString("result");
					// Results "2" and "3" show the same message, and any other unlisted result
					// shows nothing.
					if(ErrorCodeDefine.SUCCESS_CODE_STR.Equals(jdResult)) {
						MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010021), null);
					}
					else if(jdResult.Equals("2")) {
						MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010026), null);
					}
					else if(jdResult.Equals("3")) {
						MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010026), null);
					}
					else if(jdResult.Equals("5")) {
						MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(3040), null);
					}
				}
			}
		}

		public void ReqRegisterAccount(string phoneNum, string pwd, string verifyCode)
		{
			_pwd = pwd;
			_verifyCode = verifyCode;
			_phoneNum = phoneNum;
			ConnectServer(ReqType.ReqRegisterAccount);
		}

		private void ReqRegisterAccount()
		{
			uint result = 0;
			// TryParse leaves result at 0 when the code is not a plain unsigned number. For
			// example, "12a4" is sent as 0 and "0123" becomes 123.
			uint.TryParse(_verifyCode, out result);
			ReqRegisterAccount req = new ReqRegisterAccount();
			req.Request(_phoneNum, _pwd, result);
		}

		/// <summary>
		/// A result of 0 raises the success event and logs in with the stored phone number and
		/// password. A result of 6 shows a message, and any other value only logs a warning.
		/// </summary>
		public void OnRecvRegisterAccount(uint result)
		{
			switch (result)
			{
				case 0u:
				{
					EventSystem.SendEvent(Event_UI.OnRegisterAccountSuccess);
					DoLogin();   
					break;
				}
				case 6u:
				{
					MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10010014), null);
					break;
				}
				default:
				{
					UnityEngine.Debug.LogWarning("注册失败");
					break;
				}
			}
		}

		private void DoLogin()
		{
			var loginAccount = new LoginAccount
			{
				account = _phoneNum,
				passwd = _pwd,
				accountType = ACCOUNT_TYPE.MOBILE,
				chgUser = !ManagerBase<LoginManager, ILoginManager>.Instance.curSuccLoginAccount.IsNullOrDestroyed(),
			};

			ManagerBase<LoginManager, ILoginManager>.Instance.login(loginAccount);

			OnEnterHall();
		}

		/// <summary>
		/// Resets the registration fields and the pending request, while _resetData and
		/// _veriCodeData are kept.
		/// </summary>
		public override void OnEnterHall()		
		{
			_phoneNum = string.Empty;
			_pwd = string.Empty;
			_verifyCode = string.Empty;
			_reqType = ReqType.None;
		}

		/// <summary>
		/// Records the request before connecting, since OnConnect reads _reqType to decide what to
		/// send.
		/// </summary>
		private void ConnectServer(ReqType type)
		{
			_reqType = type;
			MonoManagerBase<ConnectManager, IConnectManager>.Instance.Connect(ServerType.VERIFY_CODE_SERVER);
		}

		/// <summary>
		/// Clearing _reqType means a later connect event for this server sends nothing.
		/// </summary>
		private void DisConnectServer()
		{
			_reqType = ReqType.None;
			MonoManagerBase<ConnectManager, IConnectManager>.Instance.Disconnect(ServerType.VERIFY_CODE_SERVER);
		}

		public override void OnConnect(ServInfo serv)
		{
			// Connect events for other servers are ignored.
			if(serv.nType != ServerType.VERIFY_CODE_SERVER)
				return;

			switch (_reqType)
			{
				case ReqType.ReqResetPwdVerifyCode:
				{
					ReqResetPwdVerifyCode();
					break;
				}
				case ReqType.ReqResetPwd:
				{
					ReqResetPwd();
					break;
				}
				case ReqType.ReqRegisterAccountVerifyCode:
				{
					ReqRegisterAccountVerifyCode();					
					break;
				}
				case ReqType.ReqRegisterAccount:
				{
					ReqRegisterAccount();					
					break;
				}
			}
		}
	}
}
