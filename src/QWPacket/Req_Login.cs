/*
 * Holds two login request builders. ReqLogin.req chooses guest, SDK or password login by account
 * type; each path sets flags on _loginmsg and calls WaitSend to the game server. ReqLoginV2.req
 * fills protoAuthorizeReqV2 by account type, stamps a login time, and signs the fields with an MD5
 * over them plus SignSalt. It then waits to send with a timeout handler that offers a relogin. Any
 * field a path does not set keeps the value _loginmsg already holds.
 */
using System;
using System.Linq;
using System.Text;
using QWLib;
using QWPacket;
using FishStructs;

namespace QWPacket
{
    public class ReqLogin : ReqMsgBase
    {
        NewLoginRequest _loginmsg;

        public bool req(ILoginAccount accout)
        {

            // Unlike the V2 and V3 builders, this checks only for null, not for a destroyed
            // account.
            if (null == accout)
                return false;

            if (accout.accountType == ACCOUNT_TYPE.GUEST)    // 游客登录时，传给服务器的帐号为NULL
            {
                return guestLogin();
            }
            else if (accout.accountType == ACCOUNT_TYPE.SDK)
            {
                return SdkLogin(accout.account, accout.chgUser);
            }
            else
            {
                return login(accout.account, accout.passwd, accout.chgUser);
            }
        }

        /// <summary>
        /// If the account or the password is empty, false is returned and nothing is sent;
        /// otherwise new_flag is set to 0, where guestLogin sets 1.
        /// </summary>
        bool login(string accout, string passwd, bool chgUser)
        {

            if (string.IsNullOrEmpty(accout))
                return false;

            if (string.IsNullOrEmpty(passwd))
                return false;

            _loginmsg.passwd = passwd;
            _loginmsg.new_flag = 0;

            _loginmsg.account = accout;

            // chgUser maps to chg_account_flag 1 when true and 0 when false.
            if (chgUser)
                _loginmsg.chg_account_flag = 1;
            else
                _loginmsg.chg_account_flag = 0;

            // WaitSend's result is ignored; true is returned as soon as the send has been
            // requested.
            WaitSend(ServerType.GAME_SERVER);

            return true;
        }

        bool SdkLogin(string sdkAccount, bool chgUser)
        {
            if (Extension.IsNullOrDestroyed(sdkAccount))
                return false;

            // The SDK account id goes into device_id, not into account.
            _loginmsg.device_id = sdkAccount;

            if (chgUser)
                _loginmsg.chg_account_flag = 1;
            else
                _loginmsg.chg_account_flag = 0;

            WaitSend(ServerType.GAME_SERVER);

            return true;
        }

        bool guestLogin()
        {
            // Only the two flags are set; account, passwd and device_id keep whatever _loginmsg
            // already holds.
            _loginmsg.new_flag = 1;
            _loginmsg.chg_account_flag = 0;

            WaitSend(ServerType.GAME_SERVER);

            return true;
        }
    }

    public class ReqLoginV2 : ReqMsgBase
    {
        private const string SignSalt = "SIGN_SALT_PLACEHOLDER";

        FishStructs.protoAuthorizeReqV2 _loginmsg;
        
        public bool req(ILoginAccount accout)
        {
            if (accout.IsNullOrDestroyed())
                return false;

            // account_type is 1 for guest and 3 for SDK (with the account id in device_id); any
            // other type gets 2 and copies the account and password. new_flag is 1 for guest and
            // SDK and 0 otherwise.
            if (accout.accountType == ACCOUNT_TYPE.GUEST)    // 游客登录时，传给服务器的帐号为NULL
            {
                _loginmsg.new_flag = 1;
                _loginmsg.account_type = 1;
            }
            else if (accout.accountType == ACCOUNT_TYPE.SDK)
            {
                _loginmsg.new_flag = 1;
                _loginmsg.device_id = accout.account;
                _loginmsg.account_type = 3;
            }
            else
            {
                _loginmsg.new_flag = 0;
                _loginmsg.account_type = 2;

                _loginmsg.account = accout.account;
                _loginmsg.passwd = accout.passwd;
            }

            // Whole seconds since the Unix epoch from local time. It is set before QWSign so that
            // the signature covers it.
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
            TimeSpan span = DateTime.Now - time;
            _loginmsg.logintime = (uint)span.TotalSeconds;

            // The sign must be computed after every other field is set, because QWSign reads them
            // back from _loginmsg.
            _loginmsg.sign = QWSign();

            // Unlike ReqLogin, WaitSend's result is returned. OnTimeOut shows text 2073 with
            // AutoRelogin as its action.
            return WaitSend(ServerType.GAME_SERVER, 10, OnTimeOut);
        }

        void OnTimeOut()
        {
            MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2073), LoginManager.Instance.AutoRelogin);
        }

        /// <summary>
        /// Joins the fields in a fixed order with no separators, using each field's default string
        /// form, appends SignSalt and returns the MD5. A null string field adds nothing; for
        /// example, a guest with a null account and password starts the text with device_id.
        /// </summary>
        string QWSign()
        {
            var sb = new System.Text.StringBuilder();

            sb.Append(_loginmsg.account);
            sb.Append(_loginmsg.passwd);
            sb.Append(_loginmsg.device_id);
            sb.Append(_loginmsg.channel);
            sb.Append(_loginmsg.new_flag);
            sb.Append(_loginmsg.account_type);
            sb.Append(_loginmsg.source);
            sb.Append(_loginmsg.version);
            sb.Append(_loginmsg.clientip);
            sb.Append(_loginmsg.simulator);
            sb.Append(_loginmsg.language);
            sb.Append(_loginmsg.logintime);
            sb.Append(_loginmsg.reserve1);
            sb.Append(_loginmsg.reserve2);
            sb.Append(SignSalt);

            return Utility.GetMD5(sb.ToString());
        }
    }
    
}
