/*
 * Builds and sends an authorization request to the game server. It gathers the account fields and
 * client details into query parameters. It signs them with an MD5 of their values joined in a
 * fixed order and followed by a fixed salt. The parameter string and the account's extend field
 * are each encrypted by the login manager before sending. If no reply arrives within 10 seconds,
 * the player sees a notice that offers an automatic relogin.
 */
using System;
using System.Linq;
using System.Text;
using QWLib;
using UnityEngine;
using FishStructs;
using QWData;
using QWPacket;
using System.Security.Cryptography;


namespace QWPacket
{
    public class ReqLoginV4 : ReqMsgBase
    {
        /// <summary>
        /// One message object is reused, so each call to req overwrites its data and extend fields.
        /// </summary>
        private protoAuthorizeReqV4 _loginmsg = new protoAuthorizeReqV4();

        /// <summary>
        /// Returns false without sending when the account is null or destroyed; otherwise returns
        /// the result of WaitSend.
        /// </summary>
        public bool req(ILoginAccount accout)
        {
            if (null == accout || accout.IsNullOrDestroyed())
            {
                return false;
            }

            string account = string.Empty;
            string passwd = string.Empty;
            string channel = string.Empty;

            string logintype = string.Empty;
            uint source = QWLib.Singleton<ClientInfo>.Instance.source;
            string sourceStr = source.ToString();

            account = accout.account;

            string pwdmd5 = string.Empty;
            string deviceid = QWLib.Singleton<ClientInfo>.Instance.deviceId;

            //account type.
            if (accout.accountType == ACCOUNT_TYPE.GUEST)
            {
                // Guest logins send the device id as the account with an empty password, type "1".
                account = deviceid;
                logintype = "1";
            }
            else if (accout.accountType == ACCOUNT_TYPE.MOBILE)
            {
                // Mobile logins send the value GetEncodePasswd derives from the account and raw
                // password, type "2".
                pwdmd5 = QWLib.ManagerBase<AccountManger, IAccountManger>.Instance.GetEncodePasswd(account, accout.passwd);
                passwd = pwdmd5;
                logintype = "2";
            }
            else//ACCOUNT_TYPE.NORMAL
            {
                // Any other account type sends its own account with an empty password, type "3".
                logintype = "3";
            }

            // A nonzero source on the account overrides the client's default source; zero keeps
            // ClientInfo.source.
            if (accout.source != 0)
            {
                source = accout.source;
                sourceStr = source.ToString();
            }

            channel = accout.channel;

            // A null or empty channel on the account falls back to the client's channel.
            if (string.IsNullOrEmpty(channel))
            {
                channel = QWLib.Singleton<ClientInfo>.Instance.channel;
            }

            uint verCode = QWLib.Singleton<ClientInfo>.Instance.verCode;
            string version = verCode.ToString();

            // The simulator flag is "0" on mobile and "1" otherwise.
            string issim = QWLib.Singleton<ClientInfo>.Instance.isMobile ? "0" : "1";

            byte langType = Convert.ToByte(MonoManagerBase<LanguageManager, ILanguageManager>.Instance.getCurLangType().type);
            string language = langType.ToString();

            DateTime start = new DateTime(1970, 01, 01, 00, 00, 00);//开始时间 
            TimeSpan ts = DateTime.Now - start;

            // Whole seconds from 1970-01-01 to the local DateTime.Now, truncated to uint; 90.7
            // seconds after that start gives "90".
            uint dt = (uint)ts.TotalSeconds;

            string logintime = dt.ToString();

            string aspect = string.Empty + QWLib.Singleton<ScreenInfo>.Instance.curScaler;

            // The sign input joins the values with no separators, in the same order as the
            // parameters, then adds the salt; changing the order or any value changes the sign.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(account);
            sb.Append(passwd);
            sb.Append(deviceid);
            sb.Append(channel);
            sb.Append(sourceStr);
            sb.Append(logintype);
            sb.Append(version);
            sb.Append(issim);
            sb.Append(language);
            sb.Append(logintime);
            sb.Append(aspect);
            sb.Append("SIGN_SALT_PLACEHOLDER");

            // Used only to assemble the parameter string; both constructor arguments are empty.
            HttpGetMode httpMode = new HttpGetMode(string.Empty, string.Empty);

            httpMode.AddParam("account", account, false);
            httpMode.AddParam("passwd", passwd, false);
            httpMode.AddParam("deviceid", deviceid, false);
            httpMode.AddParam("channel", channel, false);
            httpMode.AddParam("source", sourceStr, false);
            httpMode.AddParam("accountType", logintype, false);
            httpMode.AddParam("version", version, false);
            httpMode.AddParam("simulator", issim, false);
            httpMode.AddParam("language", language, false);
            httpMode.AddParam("logintime", logintime, false);
            httpMode.AddParam("aspect", aspect, false);

            {
                // The sign is added last, after every value it covers has been appended.
                string temp = sb.ToString();

                string md5 = QWLib.Utility.GetMD5(temp);

                httpMode.AddParam("sign", md5, false);
            }

            string url = httpMode.GetUrl(false);

            // Every '?' is removed from the built string before encryption.
            url = url.Replace("?", string.Empty);

            _loginmsg.data = QWLib.ManagerBase<QWLib.LoginManager, QWLib.ILoginManager>.Instance.EncryptData(url);

            _loginmsg.extend = QWLib.ManagerBase<QWLib.LoginManager, QWLib.ILoginManager>.Instance.EncryptData(accout.extend);

            QWDebug.Info(_loginmsg.extend);

            // Queues the message for the game server with a 10-second timeout that calls
            // OnTimeOut.
            return WaitSend(_loginmsg, ServerType.GAME_SERVER, 10.0f, OnTimeOut);
        }

        void OnTimeOut()
        {
            // Shows the localized login-timeout message with AutoRelogin as its action.
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(LanguageManager.tag.NET_LOGIN_2073), ManagerBase<LoginManager, ILoginManager>.Instance.AutoRelogin);
        }
    }
}
