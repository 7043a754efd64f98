/*
 * Dialog for editing the user's autograph text. On show it fills the input from user data, and
 * confirm sends non-empty text to the account manager. The window closes only when
 * recvAutographInfo arrives.
 */
using QWLib;
using UnityEngine.UI;

public class AutographWindow : WindowBase
{
	private UnityEngine.UI.InputField _autographInput;

	protected override void OnInitView()
	{
		base.OnInitView();
		_autographInput = UITools.findChild<UnityEngine.UI.InputField>(_window, "Autograph");
		QWButton.initButton(_window, "btnConfirm", confirm);
		QWButton.initButton(_window, "btnCancel", Close);
		Register(Event_Commen.recvAutographInfo, RecvAutograph);
	}

	private void RecvAutograph(int nEvent, object param)
	{
		Close();
	}

	protected override void onShow()
	{
		base.onShow();
		_autographInput.text = QWData.DataModule<QWData.DataUser>.Instance.autograph;
	}

	private void confirm()
	{
		string text = _autographInput.text;
		// Empty text shows a localized notice and leaves the window open.
		if (!string.IsNullOrEmpty(text))
		{
			ManagerBase<AccountManger, IAccountManger>.Instance.ReqChgAutographInfo(text);
		}
		else
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10100005));
		}
	}
}
