/*
 * Shows a localized description and an unlock button that leads to phone binding or verification.
 * Views are found in OnInitView and the text is filled asynchronously on start.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

using UnityEngine;
using QWLib;


public class ShareTaskDescWindow : WindowBase
{
	private QWText _txtDesc;
	private QWButton _btnUnLock;

	protected override void OnInitView()
	{
		base.OnInitView();
		_txtDesc = _window.FindChild<QWText>("Main/Desc");
		_btnUnLock = _window.FindChild<QWButton>("Main/BtnUnLock");
		_btnUnLock.onClickFunc = OnBtnUnLockClick;
	}

	protected override void onStart()
	{
		base.onStart();
		LanguageManager.getValue (180802001, s => {
			_txtDesc.text = s;
		});
	}

	private void OnBtnUnLockClick()
	{
		// No stored mobile opens BindPhoneWindow, otherwise PhoneVerificationWindow, both in
		// CloseCurWin mode.
		if ( Extension.IsNullOrEmpty (QWData.DataModule<QWData.DataUser>.Instance.mobile) )
		{
			WindowManager.AddWindow<BindPhoneWindow> (CreateWinMode.CloseCurWin, false);
		}
		else
		{
			WindowManager.AddWindow<PhoneVerificationWindow> (CreateWinMode.CloseCurWin, true);
		}
	}
}
