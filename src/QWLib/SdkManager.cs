/*
 * Attaches one SDK component and drives its startup and login. Init resets the login state and
 * registers TypeSdk or AndroidSDK, depending on ClientInfo.isTypesdk. It then starts a coroutine
 * that waits for the end of the frame before the sdk reads its config. ReadConfigSucc starts the
 * sdk. InitSdKSucc then initialises logging and tells MainController that startup is finished.
 * After login, OnLogin asks the sdk to update role data.
 */
using UnityEngine;
using System.Collections;
using ValbeRo;

namespace QWLib
{
	public class SdkManager : MonoManagerBase<SdkManager, ISdkManager>, ISdkManager
	{
		private ISdk _sdk;
		public ISdk Sdk
		{
			get { return _sdk; }
		}
		public bool isLoginSucc { get; set; }
		public string sdkAccount { get; set; }
		public string sdkExtend { get; set; }

		private ClientInfo _client = Singleton<ClientInfo>.Instance;
		public IClientInfo client
		{
			get { return _client; }
		}
		public IClientInfoWriter clientWriter
		{
			get { return _client; }
		}
		public override void Init()
		{
			base.Init();

			isLoginSucc = false;
			sdkAccount = string.Empty;
			sdkExtend = string.Empty;

			if (Singleton<ClientInfo>.Instance.isTypesdk)
				this.RegisterSdk<TypeSdk>();
			else
				this.RegisterSdk<AndroidSDK>();

			StartCoroutine(ReadConfig());
		}

		public void RegisterSdk<T>() where T: SdkBase
        {
			// Keeps the first registered sdk, so a later call adds no second component.
			if (!_sdk.IsNullOrDestroyed())
				return;

			_sdk = gameObject.AddComponent<T>();
		}

		IEnumerator ReadConfig()
		{
			yield return new WaitForEndOfFrame(); // 等所有文件加载完
			if (!_sdk.IsNullOrDestroyed())
			{
				// 子类自己读配置表
				_sdk.ReadConfig();
			}
			yield break;
		}

		public void ReadConfigSucc()
		{
			if (!MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk.IsNullOrDestroyed())
				MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk.InitSdk();
		}
		public void InitSdKSucc()
		{
			Singleton<LogManager, ILogManager>.Instance.InitSDK();
			SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.InitFinish();
		}
		public bool Login(string loginChannel = "")
		{
			if (_sdk.IsNullOrDestroyed())
				return false;

			// Until a login has succeeded with a non-empty sdkAccount, the sdk's own login runs.
			// Otherwise a LoginAccount is built, from the sdk or from saved or guest data. Both
			// paths return true; only a missing sdk returns false.
			if (!MonoManagerBase<SdkManager, ISdkManager>.Instance.isLoginSucc
				|| string.IsNullOrEmpty(MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkAccount))
			{
				_sdk.Login(loginChannel);
				return true;
			}

			LoginAccount account = new LoginAccount();
			if (Singleton<ClientInfo>.Instance.isUseSdkAccount)
			{
				account.initSdk(1, Sdk.isChgUser, loginChannel);
			} else if (!account.read()) {
				account.initGuest();
			}

			//账号登录
			ManagerBase<LoginManager, ILoginManager>.Instance.login(account);
			return true;
		}
		public override void OnLogin()
		{
			base.OnLogin();
			MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk.UpdateRoleDate();
		}
	}
}
