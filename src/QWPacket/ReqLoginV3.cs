/*
 * Builds a V3 login request. req gathers the account, credentials and client details and adds them
 * as query parameters with an MD5 sign. It turns those parameters into one string, encrypts it
 * through LoginManager.EncryptData into _loginmsg.data, and waits to send it to the game server.
 * The sign covers exactly the values sent as parameters, plus SignSalt, so the two lists must
 * change together. OnTimeOut offers a relogin.
 */
using System;
using System.Linq;
using System.Text;
using QWLib;
using QWPacket;
using FishStructs;

namespace QWPacket
{
    public class ReqLoginV3 : ReqMsgBase
    {
        private const string SignSalt = "SIGN_SALT_PLACEHOLDER";

        protoAuthorizeReqV3 _loginmsg;

        public bool req(ILoginAccount accout)
        {

            // A null or destroyed account returns false, and nothing is built or sent.
            if (accout.IsNullOrDestroyed())
                return false;

            // The empty base serves only to assemble the parameter text; its URL is taken as a
            // string further down.
            HttpGetMode httpMsg = new HttpGetMode(string.Empty, string.Empty);

            string account = accout.account;
            string passwd = string.Empty;
            string accountType = string.Empty;
            string channel = string.Empty;
            string language = string.Empty;
            string source = string.Empty;
            string version = string.Empty;

            // Guest: the account becomes deviceId, with no password and type "1". Mobile: the
            // password is encoded by AccountManger together with the account, type "2". Any other
            // type sends the raw account with an empty password, type "3".
            if (accout.accountType == ACCOUNT_TYPE.GUEST)
            {
                account = ClientInfo.Instance.deviceId;
                accountType = "1";
            }
            else if (accout.accountType == ACCOUNT_TYPE.MOBILE)
            {
                passwd = AccountManger.Instance.GetEncodePasswd(account, accout.passwd);
                accountType = "2";
            }
            else
            {
                accountType = "3";
            }

            source = accout.source.ToString();
            // A source of 0 falls back to ClientInfo's source, just as an empty channel falls back
            // to ClientInfo's channel below.
            if (accout.source == 0)
            {
                source = ClientInfo.Instance.source.ToString();
            }

            channel = accout.channel;
            if (Extension.IsNullOrEmpty(channel))
            {
                channel = ClientInfo.Instance.channel;
            }

            version = ClientInfo.Instance.verCode.ToString();

            // "0" on mobile devices, "1" otherwise.
            string simulatorString = (ClientInfo.Instance.isMobile ? 0 : 1).ToString();

            // Convert.ToByte throws OverflowException if the language type value is negative or
            // above 255.
            language = Convert.ToByte(MonoManagerBase<LanguageManager, ILanguageManager>.Instance.getCurLangType().type).ToString();

            // Whole seconds since the Unix epoch, taken from the local DateTime.Now and truncated
            // to uint; for example, 90.7 seconds gives 90.
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
            TimeSpan span = DateTime.Now - time;
            uint logintime = (uint)span.TotalSeconds;

            // The values are joined in this fixed order with no separators, then SignSalt is
            // added; for example, account "a" with an empty password contributes just "a".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(account);
            sb.Append(passwd);
            sb.Append(ClientInfo.Instance.deviceId);
            sb.Append(channel);
            sb.Append(source);
            sb.Append(accountType);
            sb.Append(version);
            sb.Append(simulatorString);
            sb.Append(language);
            sb.Append(logintime.ToString());
            // The same string.Empty + curScaler expression is used for the aspect parameter, so
            // the signed text and the sent text match.
            sb.Append(string.Empty + ScreenInfo.Instance.curScaler);
            sb.Append(SignSalt);

            httpMsg.AddParam("account", account, true);
            httpMsg.AddParam("passwd", passwd, true);
            httpMsg.AddParam("deviceid", ClientInfo.Instance.deviceId, true);
            httpMsg.AddParam("channel", channel, true);
            httpMsg.AddParam("source", source, true);
            httpMsg.AddParam("accountType", accountType, true);
            httpMsg.AddParam("version", version, true);
            httpMsg.AddParam("simulator", simulatorString, true);
            httpMsg.AddParam("language", language, true);
            httpMsg.AddParam("logintime", logintime.ToString(), true);
            httpMsg.AddParam("aspect", string.Empty + ScreenInfo.Instance.curScaler, true);
            // The sign is added last and is not itself part of the signed text.
            httpMsg.AddParam("sign", Utility.GetMD5(sb.ToString()), true);

            string str = httpMsg.GetUrl(false);
            // Every "?" is stripped from the built URL, leaving only the parameter text that gets
            // encrypted.
            str = str.Replace("?", string.Empty);

            _loginmsg.data = LoginManager.Instance.EncryptData(str);

            // WaitSend's result is returned to the caller. OnTimeOut is passed along; it shows
            // text 2073 with AutoRelogin as its action.
            return WaitSend(ServerType.GAME_SERVER, 10, OnTimeOut);
        }

        void OnTimeOut()
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2073), LoginManager.Instance.AutoRelogin);
        }
    }    
}
