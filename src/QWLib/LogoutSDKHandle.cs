/*
 * Requests SDK logout and, on EVENT_LOGOUT, clears the stored SDK account, token and login flag,
 * marks a user change and logs out through LoginManager.
 */
using UnityEngine;
using QWLib;
using typeSDK;

namespace QWLib {
	public partial class LogoutSDKHandle : SDKHandle {
		private bool _bIsInSDKLogout = false;
		public LogoutSDKHandle (bool bIsInSDKLogout) {
			_bIsInSDKLogout = bIsInSDKLogout;
		}

		protected override void Init () {
			typeEventType = TypeEventType.EVENT_LOGOUT;
			base.Init ();
		}


		protected override void callback (U3DTypeEvent evt){
			base.callback (evt);

			UnityEngine.Debug.LogError ("LogoutSDKHandle type "+_bIsInSDKLogout);
			// Handles built with false only log the event; the reset below runs just for true.
			if (_bIsInSDKLogout == false) {
				return;
			}

			SdkManager.Instance.Sdk.isChgUser = true;
			SdkManager.Instance.sdkAccount = string.Empty;
			SdkManager.Instance.sdkExtend = string.Empty;
			SdkManager.Instance.isLoginSucc = false;

			QWLib.LoginManager.Instance.Logout ();

			if (evt.evtData.GetData ("isNeedLoginNow") == "true" ) {
				LoginSDKHandle login = new LoginSDKHandle();
			}
		}

		public override void doHandle () {
			base.doHandle ();
			U3DTypeSDK.Instance.Logout();
		}
	}
}
