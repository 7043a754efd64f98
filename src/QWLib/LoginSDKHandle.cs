/*
 * Starts SDK login and, on EVENT_LOGIN_SUCCESS, stores the returned user id and token on
 * SdkManager and passes the login channel on to its Login. UpdateRoleDate separately sends the
 * current user's id, nickname, level and VIP level to the SDK.
 */
using UnityEngine;
using QWLib;
using typeSDK;
using QWData;
using System;

namespace QWLib {
	public class LoginSDKHandle : SDKHandle {
		public String LoginChannel { get; set; }
		protected override void Init () {
			typeEventType = TypeEventType.EVENT_LOGIN_SUCCESS;
			base.Init ();
		}

		/// <summary>
		/// Updates the role date.
		/// </summary>
		public void UpdateRoleDate() {
			U3DTypeBaseData data = null;
			data = new U3DTypeBaseData ();

			data.SetData ("role_id" , DataModule<DataUser>.Instance.uin.ToString());
			data.SetData ("role_name" , DataModule<DataUser>.Instance.nick);
			data.SetData ("role_level" , DataModule<DataUser>.Instance.level.ToString() );
			data.SetData ("vip_level", DataModule<DataUser>.Instance.vipLevel.ToString() );

			U3DTypeSDK.Instance.updateRoleDate(data);
		}

		public override void doHandle () {
			U3DTypeBaseData data = null;
			data = new U3DTypeBaseData ();
			// A null or empty LoginChannel falls back to the literal "channel".
			if (string.IsNullOrEmpty (LoginChannel)) {
				data.SetData ("loginChannel" , "channel");
			} else {
				data.SetData ("loginChannel" ,LoginChannel );
			}
			U3DTypeSDK.Instance.Login(data);
		}

		protected override void callback (U3DTypeEvent evt){
			base.callback (evt);

			LogoutSDKHandle lgoutHandle = new LogoutSDKHandle (true);

			MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkAccount = evt.evtData.GetData("user_id");
			MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkExtend = evt.evtData.GetData("user_token");
			MonoManagerBase<SdkManager, ISdkManager>.Instance.isLoginSucc = true;
			// Account, token and success flag are set before Login is called; Login receives the
			// raw LoginChannel, not the "channel" fallback used in doHandle.
			MonoManagerBase<SdkManager, ISdkManager>.Instance.Login(LoginChannel);
		}
	}
}
