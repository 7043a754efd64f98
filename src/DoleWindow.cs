/*
 * Dialog that shows the money and remaining times held by DoleManager; OK sends ReqGetDole and
 * closes at once, without waiting for the reply.
 */
using QWLib;

public class DoleWindow : WindowBase
{
	private QWText _lbCoin;

	private QWText _lbLeftTimes;

	private QWButton _btnOK;

	protected override void OnInitView()
	{
		base.OnInitView();
		_lbCoin = _window.FindChild<QWText>("lbCoin");
		_lbLeftTimes = _window.FindChild<QWText>("lbLeftTimes");
		_btnOK = _window.FindChild<QWButton>("btnOK");
		// Placeholders are set first and then overwritten with the DoleManager values stored by
		// SetDoleInfo.
		ResetView();
		_lbCoin.text = ManagerBase<DoleManager, IDoleManager>.Instance.money + string.Empty;
		_lbLeftTimes.text = string.Format(LanguageManager.getValueEx(2149), ManagerBase<DoleManager, IDoleManager>.Instance.times);
	}

	private void ResetView()
	{
		_lbCoin.text = "0";
		_lbLeftTimes.text = string.Format(LanguageManager.getValueEx(2149), 0);
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		_btnOK.onClickFunc = OnBtnOKClick;
	}

	private void OnBtnOKClick()
	{
		QWPacket.ReqGetDole.sendRequest();
		Close();
	}
}
