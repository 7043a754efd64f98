/*
 * Runs the update screen: a status line, a version label, an enter button and two agreement links.
 * Awake binds the child controls and their click handlers. The controller then calls init to show
 * a waiting message with the enter button hidden, and later showEnter to clear the message and
 * show the button. Pressing enter checks a service-off switch and network reachability before
 * asking the main controller for the next scene.
 */
using DG.Tweening;
using QWData;
using QWLib;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpdatePanel : QWMonoBehaviour
{
    private Text _statusText;
    private QWText _versionText;
    private QWButton _btnEnter;
    private QWButton _btnAgreement;
    private QWButton _btnAgreementSecret;

    public UpdatePanel()
    {
    }

    private void Awake()
    {
        this._statusText = UITools.findChild<Text>(base.transform, "Status", false);
        this._versionText = UITools.findChild<QWText>(base.transform, "Version", false);
        this._btnEnter = UITools.findChild<QWButton>(base.transform, "EnterGame", false);
        this._btnAgreement = UITools.findChild<QWButton>(base.transform, "license/btnShow/Text2", false);
        this._btnAgreementSecret = UITools.findChild<QWButton>(base.transform, "license/btnShow/Text4", false);
        this._statusText.text = string.Empty;
        this._btnEnter.onClickFunc = new Action(this.onEnter);
        this._btnAgreement.onClickFunc = new Action(this.OnBtnAgreementClick);
        this._btnAgreementSecret.onClickFunc = new Action(this.OnBtnAgreementSecretClick);
        // The version label fills a localized format with the version name and the last four
        // digits of the version code; for example, a code of 1020345 gives 1020345 % 10000 = 345.
        this._versionText.text = string.Format(QWLib.LanguageManager.getValueEx(10100068), Singleton<ClientInfo>.Instance.verName, Singleton<ClientInfo>.Instance.verCode % 10000u);
    }

    public void setText(string text)
    {
        this._statusText.text = text;
    }

    public void init()
    {
        this.setText(QWLib.LanguageManager.getValueEx(1056));
        GameObject obj2 = this._btnEnter.gameObject;
        obj2.SetActive(false);
    }

    [Beebyte.Obfuscator.SkipRename]
    public void showEnter()
    {
        // Pending Invoke calls on this behaviour are cancelled so that none of them can run after
        // the enter button appears.
        if (base.IsInvoking())
        {
            base.CancelInvoke();
        }
        this.setText(string.Empty);
        GameObject obj2 = this._btnEnter.gameObject;
        obj2.SetActive(true);
    }

    public void Show(bool flag)
    {
        // Toggles the whole panel object; the controller passes false while the real-name window
        // is open.
        this._gameObject.SetActive(flag);
    }

    private void onEnter()
    {
        // With the service-off switch on, entry is refused: the update-server connection is
        // dropped, a message is shown, and the update manager connects again, so the player stays
        // on this screen.
        if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.SERVICE_OFF_NOTICE, false))
        {
            QWLib.MonoManagerBase<QWLib.ConnectManager, QWLib.IConnectManager>.Instance.Disconnect(QWLib.ServerType.UPDATE_SERVER);
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(1020), null);
            QWLib.MonoManagerBase<QWLib.UpdateManager, QWLib.IUpdateManager>.Instance.connect();
            return;
        }
        // With no network at all, a confirm-only notice is shown and the scene change is skipped;
        // any reachable network type passes.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, QWLib.LanguageManager.getValueEx(1032), null);
            MessageNotify.Instance.showNotify(QWLib.LanguageManager.getValueEx(1013), string.Empty, false, true);
            return;
        }
        // The scene changes only after both checks above have passed.
        SingletonMonoBehaviorNoDestroy<MainController, IMainController>.Instance.goNextScene();
    }

    private void OnBtnAgreementClick()
    {
        // Both links open the same window in the global layer, differing only in the agreement
        // type passed.
        WindowManager.AddGlobalWindow<AgreementWindow>(CreateWinMode.CloseCurWin, true, true, AgreementWindow.AgreementType.ServiceProtocol);
    }

    private void OnBtnAgreementSecretClick()
    {
        WindowManager.AddGlobalWindow<AgreementWindow>(CreateWinMode.CloseCurWin, true, true, AgreementWindow.AgreementType.SecretProtocol);
    }
}
