/*
 * Maps SdkBase operations onto U3DTypeSDK and handle objects. Init, config, login and logout each
 * run the base step first, then create a handle and call doHandle on it. Channel-login checks,
 * role updates and exit go straight to U3DTypeSDK.Instance. ChangeUser clears the account state
 * held on SdkManager and then logs out through LoginOut. getAlnonix supplies AlnonixTypeSDK
 * purchase components.
 */
using QWLib;
using QWData;
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    public class TypeSdk : SdkBase
    {
        public override void InitSdk()
        {
            base.InitSdk();

            // Created after base.InitSdk returns, so the base setup is done before the handle
            // starts.
            InitSDKHandle handle = new InitSDKHandle();
            handle.doHandle();
        }
        public override void ReadConfig()
        {
            base.ReadConfig();
            ClientConfigHandle handle = new ClientConfigHandle();
            handle.doHandle();
        }
        public override bool HasChannelLogin(string loginChannel = "")
        {
            U3DTypeBaseData param = new U3DTypeBaseData();
            // An empty name, such as the default "", is sent as "channel", so the SDK always gets
            // a loginChannel entry.
            if (loginChannel.IsNullOrEmpty())
            {
                param.SetData("loginChannel", "channel");
            }
            else
            {
                param.SetData("loginChannel", loginChannel);
            }

            // The SDK's answer is returned as is.
            return U3DTypeSDK.Instance.hasChannelLogin(param);
        }
        public override void Login(string loginChannel = "")
        {
            base.Login(loginChannel);

            LoginSDKHandle handle = new LoginSDKHandle();
            // The caller's value is passed unchanged, including an empty string; the "channel"
            // fallback applies only in HasChannelLogin.
            handle.LoginChannel = loginChannel;
            handle.doHandle();
        }
        public override void UpdateRoleDate()
        {
            // Every field is sent as a string, so numeric user values go through ToString; a uin
            // of 1001 is sent as "1001".
            U3DTypeBaseData param = new U3DTypeBaseData();
            param.SetData("role_id", DataModule<DataUser>.Instance.uin.ToString());
            param.SetData("role_name", DataModule<DataUser>.Instance.nick);
            param.SetData("role_level", DataModule<DataUser>.Instance.level.ToString());
            param.SetData("vip_level", DataModule<DataUser>.Instance.vipLevel.ToString());
            // The new-user flag is encoded as "1" or "0" rather than as a bool.
            param.SetData("create_role", DataModule<DataUser>.Instance.isNewUser ? "1" : "0");

            U3DTypeSDK.Instance.updateRoleDate(param);
        }
        public override bool HasChannelExitGame()
        {
            base.HasChannelExitGame();
            // The returned answer comes from U3DTypeSDK alone.
            return U3DTypeSDK.Instance.hasChannelExitGame();
        }
        public override void ExitGame()
        {
            base.ExitGame();
            U3DTypeSDK.Instance.ExitGame();
        }
        public override void LoginOut()
        {
            base.LoginOut();

            LogoutSDKHandle handle = new LogoutSDKHandle(false);
            handle.doHandle();
        }
        public override void ChangeUser()
        {
            // Set before anything else, so the flag is already true while LoginOut and its handle
            // run.
            this.isChgUser = true;
            // The SdkManager account fields and login flag are cleared before logging out, so no
            // earlier account is left in place during the switch.
            MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkAccount = string.Empty;
            MonoManagerBase<SdkManager, ISdkManager>.Instance.sdkExtend = string.Empty;
            MonoManagerBase<SdkManager, ISdkManager>.Instance.isLoginSucc = false;

            LoginOut();
        }
        /// <summary>
        /// Only index 0 is supported; any other index returns null. An existing AlnonixTypeSDK is
        /// released before a fresh one is added, so each purchase starts from a new component.
        /// </summary>
        public override IAlnonix getAlnonix(int index = 0)
        {
            if (index != 0)
            {
                return null;
            }
            AlnonixTypeSDK alnonix = _gameObject.GetComponent<AlnonixTypeSDK>();
            if (alnonix != null)
            {
                alnonix.Release();
            }
            return gameObject.AddComponent<AlnonixTypeSDK>();
        }
    }

}
