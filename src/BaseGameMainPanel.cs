/*
 * Drives the in-game main HUD: it binds named child widgets to handlers and keeps their display in
 * step with game data through registered events. OnInitView looks up the widgets by child path and
 * sets switch-controlled visibility; onStart then reads the lottery count, turns auto fire off and
 * hands the lock and frozen buttons to the skill manager. The torpedo button sends every on-screen
 * fish id to the server and stays disabled until the response event arrives. The points-draw
 * section is a request/response loop in which the first detail response only reveals its button,
 * and later responses show a tip panel that hides itself after three seconds or open the draw
 * window.
 */
using QWData;
using LanvoVex;
using QWLib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏内主面板基类
/// </summary>
public class BaseGameMainPanel : QWMonoBehaviour, IGameMainPanel
{
	protected QWButton _btnExit;
	protected QWButton _btnAutoClose;
	protected QWButton _btnAutoOpen;
	protected GameObject _btnPrize;
	protected QWButton _btnRecharge;
	protected SkillButton _btnLock;
	protected SkillButton _btnFrozen;
	protected Text _txtLottery;
	protected Transform _lotteryPoint;
	protected QWButton _btnTorpedo;
	private QWText _txtTorpedoCount;
	protected GameObject _pirateBoat;
	protected GameObject _goGameHelp;

	private QWText _txtTotalPrizePool;
	private QWButton _btnPointsDraw;
	private QWText _pointsText;
	private Image _fishIcon;
	private QWButton _btnCheckLottery;
	private Animator _detialAnimator;
	private bool _playAnimator = false;
	private bool _firstReq = false;
	private GameObject _flash;
	private bool _forbidEnter = false;

	/// <summary>
	/// 奖券生成点
	/// </summary>
	public Vector3 LotteryPoint
	{
		// Falls back to the world origin when the spawn-point child was not found, so callers
		// always get a position.
		get
		{
			if (!_lotteryPoint.IsNullOrDestroyed())
			{
				return _lotteryPoint.position;
			}

			return Vector3.zero;
		}
	}

	protected override void OnInitView()
	{
		base.OnInitView();

		// Only the exit button is null-checked before wiring; the other lookups below are used
		// directly.
		_btnExit = _transform.findChild<QWButton>("BtnExit");
		if (!_btnExit.IsNullOrDestroyed())
		{
			_btnExit.onClickFunc = onExit;
		}

		_btnAutoClose = _transform.findChild<QWButton>("AutoFire/BtnClose");
		_btnAutoClose.onClickFunc = onCloseAuto;
		_btnAutoOpen = _transform.findChild<QWButton>("AutoFire/BtnOpen");
		_btnAutoOpen.onClickFunc = onOpenAuto;

		//优惠券
		_btnPrize = _transform.FindChildObj("BtnPrize");
		// The coupon button, which holds the lottery count and spawn point, is shown only when the
		// ticket switch is on.
		_btnPrize.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.TICKET));

		_btnRecharge = _transform.initButton<MarketWindow>("BtnRecharge", SwitchDefine.SHOP_BUTTON);

		_btnLock = _transform.findChild<SkillButton>("BtnLock");

		_btnFrozen = _transform.findChild<SkillButton>("BtnFrozen");

		_txtLottery = _transform.findChild<Text>("BtnPrize/Lottery/LotteryCount");

		_lotteryPoint = _transform.FindChild("BtnPrize/Lottery/LotteryPoint");

		_btnTorpedo = _transform.FindChild<QWButton>("BtnSendTorpedo");
		_txtTorpedoCount = _transform.FindChild<QWText>("BtnSendTorpedo/QWText");
		_btnTorpedo.gameObject.SetActive(DataSwitch.Instance.SwitchFlag(SwitchDefine.SEND_PROPEDO));

		//海盗船
		_pirateBoat = _transform.FindChildObj("BtnPirateBoat");
		// Both are hidden unconditionally here, whatever the layout sets.
		_pirateBoat.SetActive(false);

		_goGameHelp = _transform.FindChildObj("BtnListPanel/Container/Game");
		_goGameHelp.SetActive(false);  // 暂时隐藏玩法帮助

		// The torpedo count is filled in right away and afterwards refreshed by the backpack
		// item-count event.
		_btnTorpedo.onClickFunc = OnBtnSellClick;

		SetTorpedoCount();

		// Must run after the other lookups because it may return early, leaving the points-draw
		// button hidden.
		InitPointsDraw();
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();

		// Each event id maps to one handler below; the points-draw events carry no payload and the
		// handlers read DataPointsDraw instead.
		Register((System.Enum)Event_UI.recvSendTorpedoResponse, new OnEventFunc(this.OnSendTorpedoResponse));
		Register((System.Enum)Event_Commen.recvUpdateAccountInfo, new OnEventFunc(this.onMyInfoSync));
		Register((System.Enum)Event_GAME.autoFireAvailable, new OnEventFunc(this.onAutoFireAvailable));
		Register((System.Enum)Event_GAME.autoFire, new OnEventFunc(this.onAutoFire));
		Register((System.Enum)Event_Backpack.OnBackpackItemNumChangeNotify, new OnEventFunc(this.OnBackpackItemNumChangeNotify));
		Register((System.Enum)Event_PointsDraw.RecvOpActiDetial, new OnEventFunc(this.OnRecvPointsDrawDetial));
		Register((System.Enum)Event_PointsDraw.RefreshTargetFishNumber, new OnEventFunc(this.OnRefreshTargetFishNumber));
	}

	/// <summary>
	/// 处理返回
	/// </summary>
	private void OnSendTorpedoResponse(int id, object param)
	{
		// The button is re-enabled first so that a failed request still lets the player try again.
		var rsp = param as FishStructs.protoUseTorpedoItemResponse;
		_btnTorpedo.SetEnable(true);
		// A result of zero means success and shows nothing.
		if (rsp.result == 0)
		{
			return;
		}

		// The result code doubles as a language key; when no text exists for it, a generic format
		// string with the raw code is used instead.
		string tips = LanguageManager.getValueEx(rsp.result);
		if (string.IsNullOrEmpty(tips))
		{
			tips = string.Format(LanguageManager.getValueEx(10180013), rsp.result);
		}

		TipsManager.Instance.CreateToast(tips);
	}

	/// <summary>
	/// 使用炸弹索敌
	/// </summary>
	private void OnBtnSellClick()
	{
		// Only the first entry of the torpedo list is used, both for the stock check and for the
		// item sent.
		var torpedoList = DataProps.Instance.GameTorpedoList;
		if (torpedoList.Count <= 0) return;
		if (torpedoList[0].itemNum < 1)
		{
			TipsManager.Instance.CreateToast(LanguageManager.getValueEx(10180011));
			return;
		}

		var fishTargetIds = new List<uint>();
		var fullscreenFishs = new List<GameFish>();
		// Targets are every fish the fish manager reports as fully on screen; an empty list is
		// still sent.
		GameController.getSceneMgr().FishMgr.getInFullscreenFish(ref fullscreenFishs);
		foreach (var fish in fullscreenFishs)
		{
			fishTargetIds.Add(fish.data.id);
		}

		// Disabled until OnSendTorpedoResponse runs, so repeated taps cannot send duplicate
		// requests.
		_btnTorpedo.SetEnable(false);

		PropsManager.Instance.SendTorpedo(torpedoList[0].itemId, fishTargetIds);
	}

	private void OnBackpackItemNumChangeNotify(int id, object param)
	{
		// The payload is the id of the item whose count changed; only a change to the first
		// torpedo item updates the label.
		uint itemId = (uint)param;
		var torpedoList = DataProps.Instance.GameTorpedoList;
		if (torpedoList.Count <= 0) return;
		if (itemId == torpedoList[0].itemId)
		{
			SetTorpedoCount();
		}
	}

	private void SetTorpedoCount()
	{
		var torpedoList = DataProps.Instance.GameTorpedoList;
		if (torpedoList.Count <= 0) return;

		_txtTorpedoCount.text = torpedoList[0].itemNum.ToString();
	}

	protected override void onStart()
	{
		base.onStart();
		ShowLottery();
		// Auto fire always starts off; the open/close buttons then follow the autoFire event.
		setAutoFire(false);

		GameSceneMgr.Instance.SkillMgr.AddSkill<FrozenSkill>(_btnFrozen);
		GameSceneMgr.Instance.SkillMgr.AddSkill<LockSkill>(_btnLock);
	}

	void onBtnRechargeClick()
	{
		WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, MarketWindow.ShopType.Gold);
	}

	public void onExit()
	{
		if (GameController.Instance != null)
		{
			GameController.Instance.exitGameScene(true);
		}
	}

	/// <summary>
	/// 关闭自动射击
	/// </summary>
	void onCloseAuto()
	{
		setAutoFire(false);
	}

	/// <summary>
	/// 开启自动射击
	/// </summary>
	void onOpenAuto()
	{
		setAutoFire(true);
	}

	//自动开火改变时触发
	void onAutoFire(int id, object param)
	{
		// True means auto fire is on, so the close button shows and the open button hides; false
		// swaps them.
		bool statusChange = System.Convert.ToBoolean(param);
		_btnAutoClose.gameObject.SetActive(statusChange);
		_btnAutoOpen.gameObject.SetActive(!statusChange);
	}

	void onAutoFireAvailable(int id, object param)
	{
		bool statusChange = System.Convert.ToBoolean(param);
		// Both buttons share one enabled state, so neither can be pressed while auto fire is
		// unavailable.
		_btnAutoOpen.interactable = statusChange;
		_btnAutoClose.interactable = statusChange;
	}

	void setAutoFire(bool flag)
	{
		GameController.Instance.inputMgr.autoFire = flag;
	}

	void onMyInfoSync(int id, object param)
	{
		ShowLottery();
	}

	void ShowLottery()
	{
		// The self entry may be missing or not an IRoomUser, in which case the label keeps its old
		// value.
		IRoomUser user = DataGame.Instance.room.getSelf() as IRoomUser;
		if (user.IsNullOrDestroyed())
		{
			return;
		}
		_txtLottery.text = user.userLottery.ToString();
	}

	#region 积分抽奖
	/// <summary>
	/// 设置积分奖池总金额
	/// </summary>
	private void SetTotalPrizePoolCoin(long coin)
	{
		// The short Chinese money format is followed by a localized unit suffix.
		_txtTotalPrizePool.text = GlobalTool.formateMoney(coin, GlobalTool.FormateMoneyType.TypeChinessForShort) + LanguageManager.getValueEx(2047);
	}

	/// <summary>
	/// 积分池按钮响应
	/// </summary>
	private void OnBtnPrizePoolClick()
	{
		GameController.Instance.inputMgr.autoFire = false;
	}

	private void InitPointsDraw()
	{
		_btnPointsDraw = _transform.FindChild<QWButton>("BtnPointsDraw");
        _btnCheckLottery = _transform.FindChild<QWButton>("BtnPointsDraw/Button");
        _btnCheckLottery.onClickFunc = OnBtnCheckLotteryClick;
        _detialAnimator = _transform.FindChild<Animator>("BtnPointsDraw/Tips");
        _pointsText = _transform.FindChild<QWText>("BtnPointsDraw/Tips/Number/content");
        _fishIcon = _transform.FindChild<Image>("BtnPointsDraw/Tips/Number/Fish/FishIcon");
        _flash = _transform.FindChildObj("BtnPointsDraw/Button/Flash");
        _flash.SetActive(false);
        _btnPointsDraw.gameObject.SetActive(false);
        IRoomInfo data = DataGame.Instance.room;
		// The points-draw entry is offered only in rooms 16781313, 16781314 or 16781315; any other
		// room returns here with the button still hidden.
		if (data.roomId != 16781313u)
		{
			if (data.roomId != 16781314u)
			{ 
				if (data.roomId != 16781315u)
                {
					return;
                }
            }
        }

		if (!DataSwitch.Instance.SwitchFlag(SwitchDefine.POINTS_DRAW)) { return; }

		if (PointsDrawManager.Instance.IsPrizePoolWarOpen() == false)
		{
			return;
		}

        // The reply arrives as RecvOpActiDetial and, with _firstReq still false, only reveals the
        // button and sets the flash.
        PointsDrawManager.Instance.ReqOpActiDetial();
    }

    private void OnBtnCheckLotteryClick()
    {
		// The OnActivity branch has three outcomes: a tap while the tip is showing hides it;
		// progress below target shows the tip at once and asks for fresher data; reaching the
		// target sets _forbidEnter so the reply opens the draw window.
		if (DataPointsDraw.Instance.opAcitvityStatus == OpActivityStatusType.OnActivity)
        {
			if (_playAnimator)
            {
				_detialAnimator.SetBool("Show", false);
				_playAnimator = false;
				StopCoroutine("DoCountDown");
            }
			else if (DataPointsDraw.Instance.CurrentNumber < DataPointsDraw.Instance.TargetNumber)
            {
				// Progress reads as current over target, for example 3/10, with the target fish
				// icon taken from the fish dictionary or left empty when no entry matches.
				_pointsText.text = DataPointsDraw.Instance.CurrentNumber + "/" + DataPointsDraw.Instance.TargetNumber;
				var targetFish = DictManager.Instance.getConfigById<tDictFish>((System.Enum)tDictFish.ItemDefine.FishTypeID, DataPointsDraw.Instance.TargetFishId);
				var iconName = targetFish != null ? targetFish.Icon : string.Empty;
				ImageEx.setPic(_fishIcon, "Atlas/TaskFish/TaskFish", iconName);
				_playAnimator = true;
				_detialAnimator.SetBool("Show", true);
				StartCoroutine("DoCountDown");
				PointsDrawManager.Instance.ReqOpActiDetial();
				_forbidEnter = false;
            }
			else
            {
				// Auto fire is stopped before the draw window opens over the game.
				_forbidEnter = true;
				GameController.Instance.inputMgr.autoFire = false;
				PointsDrawManager.Instance.ReqOpActiDetial();
            }
        }

		// Runs after the branch above; Shelf requests details so the reply can show its message,
		// and ActivityEnds shows the ended message directly.
		switch(DataPointsDraw.Instance.opAcitvityStatus)
        {
			case OpActivityStatusType.Shelf:
				PointsDrawManager.Instance.ReqOpActiDetial();
				break;

			case OpActivityStatusType.ActivityEnds:
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500005));
				break;
        }
    }

    private void OnRecvPointsDrawDetial(int nEvent, object param)
    {
		// The first reply, from InitPointsDraw, only reveals the button; after an ended activity
		// the flash keeps its hidden state from init.
		if (! _firstReq)
        {
			_btnPointsDraw.gameObject.SetActive(true);
			_firstReq = true;
			if (DataPointsDraw.Instance.opAcitvityStatus == OpActivityStatusType.ActivityEnds)
            {
				return;
            }
			// The flash marks a completed goal, for example 10/10 lights it while 0/0 leaves it
			// off because the target must be nonzero.
			if (DataPointsDraw.Instance.CurrentNumber == DataPointsDraw.Instance.TargetNumber && DataPointsDraw.Instance.TargetNumber != 0)
            {
				_flash.SetActive(true);
            }
			else
            {
				_flash.SetActive(false);
            }
			return;
        }

		switch(DataPointsDraw.Instance.opAcitvityStatus)
        {
			case OpActivityStatusType.Shelf:
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500004));
				break;

			case OpActivityStatusType.ActivityEnds:
				_flash.SetActive(false);
				MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10500005));
				break;

			default:
				// Set by a tap that found the target reached, so the draw window opens at the
				// current gear instead of showing the tip.
				if (_forbidEnter)
                {
					WindowManager.AddWindow<PointsDrawWindow>(CreateWinMode.CloseCurWin, true, true, DataPointsDraw.Instance.CurrentGear);
					break;
                }
				// Refreshes the tip with the newly received numbers and restarts the auto-hide
				// countdown.
				_pointsText.text = DataPointsDraw.Instance.CurrentNumber + "/" + DataPointsDraw.Instance.TargetNumber;
				var targetFish = DictManager.Instance.getConfigById<tDictFish>((System.Enum)tDictFish.ItemDefine.FishTypeID, DataPointsDraw.Instance.TargetFishId);
				var iconName = targetFish != null ? targetFish.Icon : string.Empty;
				ImageEx.setPic(_fishIcon, "Atlas/TaskFish/TaskFish", iconName);
				_playAnimator = true;
				_detialAnimator.SetBool("Show", true);
				StartCoroutine("DoCountDown");
				break;
        }
    }

    private void OnRefreshTargetFishNumber(int nEvent, object param)
    {
		// A change in the target count closes any open tip, because its numbers are now out of
		// date.
		if (_playAnimator)
        {
			_detialAnimator.SetBool("Show", false);
			_playAnimator = false;
			StopCoroutine("DoCountDown");
        }

        if (DataPointsDraw.Instance.CurrentNumber == DataPointsDraw.Instance.TargetNumber && DataPointsDraw.Instance.TargetNumber != 0)
        {
			_flash.SetActive(true);
        }
		else
        {
			_flash.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the tip three seconds after it was shown and clears _playAnimator so the next tap
    /// opens it again; the check handler and OnRefreshTargetFishNumber stop it by name when they
    /// close the tip early.
    /// </summary>
    private IEnumerator DoCountDown()
    {
		yield return new WaitForSeconds(3);
		_detialAnimator.SetBool("Show", false);
		_playAnimator = false;
		StopCoroutine("DoCountDown");
    }
	#endregion
}
