/*
 * Handles a server notice that the client is being closed. OnRecv only jumps to the error scene;
 * once that scene finishes loading, onLoginSceneFinish decodes the error code from msgdata, logs
 * it, sets a confirm button that depends on the disconnect type, and shows the notice. Because
 * decoding happens in the callback, msgdata must still hold this packet when the scene load
 * completes.
 */
using FishStructs;
using QWLib;
using UnityEngine;

namespace QWPacket
{
    public class RecvClientClose : RecvMsgBase
    {
        public RecvClientClose()
        {
        }
        protected override bool OnRecv()
        {
            // Nothing is parsed here; all the work is deferred to onLoginSceneFinish, which is
            // passed as the LoadSceneFinish callback.
            MainController.Instance.JumpErrorScene(new LoadSceneFinish(onLoginSceneFinish));
            return true;
        }

        private void onLoginSceneFinish()
        {
            // Auto-reconnect to the game server is switched off before anything else, so what
            // happens next is left to the notice's buttons.
            ConnectManager.Instance.GameServerAutoReconnect = false;

            CloseClientErrorRespone respone = new CloseClientErrorRespone(msgdata);

            // UNKONWN is the fallback value and matches none of the branches below, so such a code
            // shows the notice without a custom button.
            DisConnectType type = Utility.EnumTool.GetEnumValue<DisConnectType>(respone.error_code, DisConnectType.UNKONWN);
            LogManager.Instance.onDisconnect(type.ToString() + " " + (int)type);

            // CHANGE_ACCOUNT, WRONG_ACCOUNT_PASSWD and ILLEGAL_PROTOCOL all get the same button:
            // text 10100055, with ChangeUser as its action.
            if (type == DisConnectType.CHANGE_ACCOUNT)
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(10100055), LoginManager.Instance.ChangeUser);
            }
            else if (type == DisConnectType.WRONG_ACCOUNT_PASSWD)
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(10100055), LoginManager.Instance.ChangeUser);
            }
            else if (type == DisConnectType.ILLEGAL_PROTOCOL)
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(10100055), LoginManager.Instance.ChangeUser);
            }
            else if (type == DisConnectType.ACCOUNT_NOT_FOUND)
            {
                // The button is set only when canChangUser returns true; otherwise the notice is
                // shown without it.
                if (LoginManager.Instance.canChangUser())
                {
                    MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(10100055), LoginManager.Instance.ChangeUser);
                }
            }
            else if (type == DisConnectType.OTHER_PALCE_LOGIN)
            {
                // OTHER_PALCE_LOGIN and SERVER_KIKED use text 1032 and offer AutoRelogin instead
                // of ChangeUser.
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(1032), LoginManager.Instance.AutoRelogin);
            }
            else if (type == DisConnectType.SERVER_KIKED)
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(1032), LoginManager.Instance.AutoRelogin);
            }

            // The text is looked up from the raw error_code in the DisConnectType group, so it is
            // still shown when the type fell back to UNKONWN.
            MessageNotify.Instance.showNotify(ErrorCodeManager.Instance.getErrMsg(respone.error_code, ErrorGroup.DisConnectType), string.Empty, false, true);
        }
    }
}
