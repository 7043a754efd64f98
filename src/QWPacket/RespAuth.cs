/*
 * Handles the server's authorization reply. It turns off game server auto-reconnect, maps the
 * numeric error code onto AuthErrorCode and records whether the user is new. Three codes count as
 * success and may set the collision scale from the note. Any other code is logged as a failed
 * login. It then jumps to the error scene, where a notice's buttons depend on which group the code
 * falls in. OnRecv returns true on every path.
 */
using FishStructs;
using QWLib;
using UnityEngine;
using QWData;
using QWPacket;


namespace QWPacket
{
    public class RespAuth : RecvMsgBase
    {

        public RespAuth()
        {
        }

        protected override bool OnRecv()
        {
            // Auto-reconnect is disabled before the code is inspected, so it stays off after both
            // success and failure.
            MonoManagerBase<ConnectManager, IConnectManager>.Instance.GameServerAutoReconnect = false;

            protoAuthorizeResp msg = new protoAuthorizeResp(msgdata);

            // Codes with no matching enum value become errUnknow and end in the generic notice
            // branch.
            AuthErrorCode errcode = Utility.EnumTool.GetEnumValue<AuthErrorCode>(msg.errcode, AuthErrorCode.errUnknow);

            // Only a newuser value of exactly 1 marks the user as new.
            QWData.DataModule<QWData.DataUser>.Instance.isNewUser = msg.newuser == 1;

            if (errcode == AuthErrorCode.errOk
                || errcode == AuthErrorCode.errFetchCoinFailure
                || errcode == AuthErrorCode.errAccountBinded)
            {
                float scale;
                // On success the note may carry a float scale: "1.5" sets collisionScale to 1.5,
                // and an unparsable note leaves it unchanged.
                if (float.TryParse(msg.note, out scale))
                {
                    QWLib.Singleton<ScreenInfo>.Instance.collisionScale = scale;
                }

                return true;
            }

            // The failure is logged with the localized error text before any scene change.
            QWLib.Singleton<QWLib.LogManager, QWLib.ILogManager>.Instance.LoginFailed(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg(msg.errcode, ErrorGroup.AuthErrorCode));

            // These account codes take this branch only when canChangUser is true; otherwise, such
            // as errDupLogin with it false, they fall through to the generic notice.
            if ((errcode == AuthErrorCode.errAccountFault
                || errcode == AuthErrorCode.errAccountNotExist
                || errcode == AuthErrorCode.errSysForbid
                || errcode == AuthErrorCode.errSysFault
                || errcode == AuthErrorCode.errPendingNew
                || errcode == AuthErrorCode.errDupLogin
                || errcode == AuthErrorCode.errSellNumber)
                && ManagerBase<LoginManager, ILoginManager>.Instance.canChangUser())
            {
                QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.JumpErrorScene(() =>
                {
                    // The saved login account is cleared first, and the confirm button then calls
                    // ChangeUser.
                    ValbeRo.LoginAccount.clearSave();//clear login account name..

                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(LanguageManager.tag.NET_LOGIN_10100055), ManagerBase<LoginManager, ILoginManager>.Instance.ChangeUser);
                    MessageNotify.Instance.showNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg(msg.errcode, ErrorGroup.AuthErrorCode), string.Empty, false, true);
                }
                );
            }
            else if (errcode == AuthErrorCode.errItemOff
                || errcode == AuthErrorCode.errGameOutService)
            {
                QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.JumpErrorScene(() =>
                {
                    // Item-off and out-of-service codes offer a confirm button that triggers
                    // AutoRelogin.
                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(LanguageManager.tag.NET_LOGIN_1044), ManagerBase<LoginManager, ILoginManager>.Instance.AutoRelogin);
                    MessageNotify.Instance.showNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg(msg.errcode, ErrorGroup.AuthErrorCode), string.Empty, false, true);
                }
                );
            }
            else if (errcode == AuthErrorCode.errUpdate)
            {
                QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.JumpErrorScene(() =>
                {
                    // On errUpdate the note is handed to AutoUpdate by the OK button, while Cancel
                    // quits the game.
                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, "立即升级", () => { QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.AutoUpdate(msg.note); });
                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, "稍后升级", () => { QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.quitGame(true); });
                    MessageNotify.Instance.showNotify("当前版本号过低，是否升级?", string.Empty, false, true);
                }
                );
            }
            else
            {
                // Every other code only shows the localized error text; no button is set in this
                // branch.
                QWLib.SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.JumpErrorScene(() =>
                {
                    MessageNotify.Instance.showNotify(ManagerBase<ErrorCodeManager, IErrorCodeManager>.Instance.getErrMsg(msg.errcode, ErrorGroup.AuthErrorCode), string.Empty, false, true);
                }
                );
            }

            return true;
        }
    }
}
