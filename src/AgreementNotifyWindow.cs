/*
 * Presents an agreement prompt with an accept button, a cancel button and two links that open the
 * ServiceProtocol and SecretProtocol texts in an AgreementWindow. Cancelling through CancelManager
 * is switched off while the prompt is open. Accepting saves isAcceptAgreement as 1, switches
 * cancelling back on and closes the window. Declining quits the application.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using static QWLib.Utility;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using QWData;


public class AgreementNotifyWindow : WindowBase
{
    private QWButton _btnServiceProtocol;
    private QWButton _btnSecretProtocol;
    private QWButton _btnCancel;
    private QWButton _btnOk;

    protected override void OnInitView()
    {
        base.OnInitView();
        _btnCancel = UITools.findChild<QWButton>(_window, "Icon/btnCancel");
        _btnOk = UITools.findChild<QWButton>(_window, "Icon/btnOK");
        _btnServiceProtocol = UITools.findChild<QWButton>(_window, "Icon/btnShow/Text2");
        _btnSecretProtocol = UITools.findChild<QWButton>(_window, "Icon/btnShow/Text4");

        _btnOk.onClickFunc = this.OnBtnOkClick;
        _btnServiceProtocol.onClickFunc = this.OnBtnSerProtClick;
        _btnSecretProtocol.onClickFunc = this.OnBtnSeCProtClick;
        _btnCancel.onClickFunc = this.OnBtnCancelClick;
        // CanCancel is restored only by the OK button, because the Cancel button quits instead of
        // closing.
        MonoManagerBase<CancelManager, ICancelManager>.Instance.CanCancel = false;
    }


    private void OnBtnSeCProtClick()
    {
        // The protocol texts open as sub-windows, so this prompt stays underneath them.
        WindowManager.AddSubWindow<AgreementWindow>(true, true, AgreementWindow.AgreementType.SecretProtocol);
    }

    private void OnBtnSerProtClick()
    {
        WindowManager.AddSubWindow<AgreementWindow>(true, true, AgreementWindow.AgreementType.ServiceProtocol);
    }

    private void OnBtnCancelClick()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        UnityEngine.Application.Quit();
    }

    private void OnBtnOkClick()
    {
        // The acceptance flag is saved before cancelling is re-enabled and the window closes.
        QWLib.Utility.SettingTool.Save("isAcceptAgreement", 1);
        MonoManagerBase<CancelManager, ICancelManager>.Instance.CanCancel = true;
        this.onClose();
    }
}
