/*
 * Confirmation shown before quitting a room. grp1 is visible when the user's lottery is nonzero
 * and grp2 when it is zero, and both lottery labels take param1 of common dictionary entry 1042.
 * Exit shows the wait window, sends ReqQuitRoom and closes; Exchange opens MarketWindow with
 * argument 2, closing this one.
 */
using QWLib;
using UnityEngine;

public class ExitRoomConfirmWindow : WindowBase
{
	private QWText _lbMyLottery;

	private QWText _lbLottery1;

	private QWText _lbLottery2;

	private GameObject _goGrp1;

	private GameObject _goGrp2;

	private QWButton _btnExit;

	private QWButton _btnExchange;

	protected override void OnInitView()
	{
		base.OnInitView();
		_goGrp1 = _window.FindChildObj("grp1");
		_lbMyLottery = _window.FindChild<QWText>("grp1/TextGroup/myLottery");
		_lbLottery1 = _window.FindChild<QWText>("grp1/TextGroup/lottery");
		_goGrp2 = _window.FindChildObj("grp2");
		_lbLottery2 = _window.FindChild<QWText>("grp2/TextGroup/lottery");
		_btnExit = _window.FindChild<QWButton>("btnGroup/btnExit");
		_btnExchange = _window.FindChild<QWButton>("btnGroup/btnExchange");
		_goGrp1.SetActive(QWData.DataModule<QWData.DataUser>.Instance.lottery != 0);
		_goGrp2.SetActive(QWData.DataModule<QWData.DataUser>.Instance.lottery == 0);
		ResetView();
		// Only a positive lottery replaces the "0" placeholder, formatted in the short form by
		// GlobalTool.formateMoney.
		if (QWData.DataModule<QWData.DataUser>.Instance.lottery > 0)
		{
			_lbMyLottery.text = GlobalTool.formateMoney(QWData.DataModule<QWData.DataUser>.Instance.lottery, GlobalTool.FormateMoneyType.TypeChinessForShort);
		}
		// The reply arrives through a callback, so both lottery labels show 0 until it runs.
		ManagerBase<DictCommenManager, IDictCommenManager>.Instance.getDictCommen(1042, OnRecDictCommen);
	}

	private void ResetView()
	{
		_lbMyLottery.text = "0";
		_lbLottery1.text = "0";
		_lbLottery2.text = "0";
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		_btnExit.onClickFunc = OnBtnExitClick;
		_btnExchange.onClickFunc = delegate
		{
			WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, 2);
		};
	}

	private void OnBtnExitClick()
	{
		WaitWindow.Instance.show();
		QWPacket.ReqQuitRoom.sendRequest();
		Close();
	}

	private void OnRecDictCommen(FishStructs.COMMON_INFO o)
	{
		// A null or destroyed entry leaves both lottery labels at 0.
		if (!o.IsNullOrDestroyed())
		{
			_lbLottery1.text = o.param1.ToString();
			_lbLottery2.text = o.param1.ToString();
		}
	}
}
