/*
 * Drives the client's game-server login. login() records the attempt and connects, and OnConnect
 * marks the landing stage. RecvEncryptKey stores the server's key and sends the login request, and
 * OnLogin promotes the tried account to the successful one and saves it. status moves NotLoggedIn,
 * Connetting, Landing, Loggedin along that path, and OnLogout or Clear return it to NotLoggedIn.
 * ChangeUser and Logout are both gated by a server switch flag; each tears the session down and
 * loads a login scene chosen by the client's loginType. The stored key also drives DES helpers
 * that turn strings into Base64 ciphertext and back.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using QWData;
using QWPacket;
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    public class LoginManager : ManagerBase<LoginManager, ILoginManager>, ILoginManager
    {
        /// <summary>
        /// Set by RecvEncryptKey. Until it holds at least eight characters, EncryptData and
        /// DecryptData return their input unchanged.
        /// </summary>
        private string _encryptKey;

        /// <summary>
        /// Holds an account only from OnLogin until the next login, auto-relogin, logout, user
        /// change, OnLogout or Clear, each of which sets it to null.
        /// </summary>
        private LoginAccount _curSuccLoginAccount;
        public ILoginAccount curSuccLoginAccount { get { return _curSuccLoginAccount; } }
        /// <summary>
        /// The account of the latest login() that passed the query check. Clear does not reset it,
        /// so RecvEncryptKey and OnLogin still read whatever it last held.
        /// </summary>
        private LoginAccount _curLoginAccount;
        public ILoginAccount lastTryLoginAccount { get { return _curLoginAccount; } }
        public LoginStatus status { get; set; }

        public override void Init()
        {
            base.Init();
        }

        public override void Clear()
        {
            base.Clear();
            status = LoginStatus.NotLoggedIn;
            _curSuccLoginAccount = null;
        }

        #region public method
        public void login(LoginAccount account)
        {
            _curSuccLoginAccount = null;
            // When the query manager returns true, the attempt stops here before the account is
            // stored or a connection opens. lastTryLoginAccount then still names the previous
            // attempt.
            if (MonoManagerBase<QueryAccountManager, IQueryAccountManager>.Instance.QueryLoginAccount(account))
            {
                return;
            }
            _curLoginAccount = account;
            status = LoginStatus.Connetting;
            Debug.Log("连接游戏服务端");
            MonoManagerBase<ConnectManager, IConnectManager>.Instance.Connect(ServerType.GAME_SERVER, true);
        }

        /// <summary>
        /// Unlike Logout and ChangeUser, this is not gated by the change-account switch. It always
        /// drops the session, loads the auto-login scene, and then shows language entry 1046 as a
        /// notice.
        /// </summary>
        public void AutoRelogin()
        {
            _curSuccLoginAccount = null;
            Singleton<Manager>.Instance.MgrFunc.OnLogout();
            MonoManagerBase<ConnectManager, IConnectManager>.Instance.Disconnect(ServerType.GAME_SERVER);
            SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.AUTOLOGIN);
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(1046), string.Empty, false, true);
        }

        public override void OnLogout()
        {
            _curSuccLoginAccount = null;
            status = LoginStatus.NotLoggedIn;
            Singleton<LogManager, ILogManager>.Instance.Logout();
        }

        public override void OnConnect(ServInfo serv)
        {
            if (null == serv)
                return;
            // Only a server of type 0 advances the state to Landing; any other connection leaves
            // status unchanged.
            if (serv.nType == 0)
            {
                status = LoginStatus.Landing;
            }
        }

        public override void OnLogin()
        {
            base.OnLogin();
            status = LoginStatus.Loggedin;
            // Relies on login() having stored _curLoginAccount. That same object becomes the
            // successful account and is saved, and game-server auto-reconnect is switched on only
            // here, after a successful login.
            _curSuccLoginAccount = _curLoginAccount;
            _curSuccLoginAccount.save();
            MonoManagerBase<ConnectManager, IConnectManager>.Instance.GameServerAutoReconnect = true;
        }

        public bool canChangUser()
        {
            // Reads the CHANGE_ACCOUNT flag from DataSwitch, passing false as the default
            // argument. While the flag is off, ChangeUser and Logout return without touching the
            // session.
            bool sdkSwitch = DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.CHANGE_ACCOUNT, false);
            if (sdkSwitch)
            {
                return true;
            }
            return false;
        }

        public void ChangeUser()
        {
            if (!canChangUser())
            {
                return;
            }
            _curSuccLoginAccount = null;

            // For SDK-based accounts, the SDK is told to switch users before the local session and
            // game connection are torn down.
            if (Singleton<ClientInfo>.Instance.isUseSdkAccount)
            {
                MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk.ChangeUser();
            }

            Singleton<Manager>.Instance.MgrFunc.OnLogout();
            MonoManagerBase<ConnectManager, IConnectManager>.Instance.Disconnect(ServerType.GAME_SERVER);

            SwitchLoginScene();
        }

        private void SwitchLoginScene()
        {
            // Maps loginType to a scene: 2 loads LOGIN_YUENAN, 1 and 3 share LOGIN_SDKANDGUEST,
            // and 4 loads LOGIN_WECHAT. Any other value, including 0, falls back to LOGIN.
            if (Singleton<ClientInfo>.Instance.loginType == 2)
            {
                SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.LOGIN_YUENAN);
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 1)
            {
                SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.LOGIN_SDKANDGUEST);
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 3)
            {
                SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.LOGIN_SDKANDGUEST);
            }
            else if (Singleton<ClientInfo>.Instance.loginType == 4)
            {
                SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.LOGIN_WECHAT);
            }
            else
            {
                SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.loadScene(SCENE.LOGIN);
            }
        }

        public void Logout()
        {
            if (!canChangUser())
            {
                return;
            }
            _curSuccLoginAccount = null;
            Singleton<Manager>.Instance.MgrFunc.OnLogout();
            MonoManagerBase<ConnectManager, IConnectManager>.Instance.Disconnect(ServerType.GAME_SERVER);

            SwitchLoginScene();
        }

        /// <summary>
        /// Arrival of the key is what sends the actual login request, using the account stored by
        /// login(). The key is stored before the request is built.
        /// </summary>
        public void RecvEncryptKey(string key)
        {
            _encryptKey = key;

            var login = ReqMsgBase.GetNewItem<ReqLoginV4>();
            login.req(_curLoginAccount);
        }
        #endregion

        #region crypto method

        //加密
        public string EncryptData(string encryptString)
        {
            // Only the first eight characters of the key are used. They must encode to exactly
            // eight UTF-8 bytes, as ASCII text does, because DES takes an 8-byte key.
            if (_encryptKey.IsNullOrEmpty() || _encryptKey.Length < 8)
                return encryptString;
            byte[] key = Encoding.UTF8.GetBytes(_encryptKey.Substring(0, 8));
            // ECB mode does not use an IV, so passing the key bytes here has no effect on the
            // output.
            byte[] iv = key;
            byte[] byEnc;
            using (var des = new DESCryptoServiceProvider())
            {
                des.Mode = CipherMode.ECB;
                // Zero padding fills the last block with 0x00 bytes. For example, "abc" becomes 3
                // bytes plus 5 zeros, one 8-byte block, and 12 Base64 characters; input that is
                // already a multiple of eight bytes gets no extra block.
                des.Padding = PaddingMode.Zeros;
                byte[] rgbKey = key;
                byte[] rgbIV = iv;
                byEnc = Encoding.UTF8.GetBytes(encryptString);
                using (var ms = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(ms, des.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
                    {
                        cStream.Write(byEnc, 0, byEnc.Length);
                        cStream.FlushFinalBlock();
                        cStream.Close();
                    }
                    ms.Close();
                    string b = Convert.ToBase64String(ms.ToArray());

                    return b;
                }
            }
        }

        //解密
        public string DecryptData(string stringToDecrypt)
        {
            // Uses the same key rule as EncryptData, so strings pass through unchanged in both
            // directions until a usable key is set.
            if (_encryptKey.IsNullOrEmpty() || _encryptKey.Length < 8)
                return stringToDecrypt;
            byte[] key = Encoding.UTF8.GetBytes(_encryptKey.Substring(0, 8));
            byte[] iv = key;
            // Input that is not valid Base64 throws here, before any decryption.
            byte[] inputByteArray = Convert.FromBase64String(stringToDecrypt);
            using (var des = new DESCryptoServiceProvider())
            {
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.Zeros;
                byte[] rgbKey = key;
                byte[] rgbIV = iv;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(ms, des.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
                    {
                        cStream.Write(inputByteArray, 0, inputByteArray.Length);
                        cStream.FlushFinalBlock();
                        cStream.Close();
                    }
                    ms.Close();
                    // Trailing NUL characters are trimmed to undo the zero padding, which also
                    // strips any NULs that really ended the original text.
                    string str = Encoding.UTF8.GetString(ms.ToArray()).TrimEnd('\0');
                    return str;
                }
            }
        }
        #endregion
    }
}
