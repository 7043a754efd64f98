/*
 * Window showing the player's VIP level, progress toward the next level, and a privilege
 * description the player can page through. _curVipLevel is the actual level and drives the
 * progress bar. _tempVipLevel is the browsed level and drives the privilege text. OnInitView
 * caches widgets and wires buttons. Each onShow re-reads user data, clamps the browsed level and
 * redraws both parts.
 */
using System.Timers;

using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

using DG.Tweening;


using QWData;
using QWLib;

public class VipPrivilegesWindow : WindowBase
{
	private Text _txtVipLevel = null;
	private GameObject _goVipExp;
	/// <summary>
	/// Kept so that each refresh offsets from the original position instead of accumulating.
	/// </summary>
	private Vector2 _vipExpBasePos;
	private QWText _txtNeedRecharge = null;
	private QWText _txtVip = null;
	private Slider _vipExpSlider = null;
	private QWButton _btnRecharge = null;

	private QWText _txtVipInfoLevel = null;
	private QWText _txtVipRewardDes = null;
	private QWText _txtVipPrivileges = null;
	private QWButton _btnPreLevel = null;
	private QWButton _btnNextLevel = null;

	private int _curVipLevel = 0;
	private int _maxVipLevel = 0;
	/// <summary>
	/// Starts at the player's level, or at 1 for level 0. Paging keeps it between 1 and the maximum
	/// level.
	/// </summary>
	private int _tempVipLevel = 0;
	protected override void OnInitView ()
	{
		base.OnInitView ();
		_txtVipLevel = _window.FindChild<Text>("Vip/VipLevel");
		_goVipExp = _window.FindChild("VipExp").gameObject;
		_vipExpBasePos = _goVipExp.transform.GetComponent<RectTransform>().anchoredPosition;
		_txtNeedRecharge = _window.FindChild<QWText>("VipExp/TextNeedRecharge");
		_txtVip = _window.FindChild<QWText>("VipExp/TextVip");
		_vipExpSlider = _window.FindChild<Slider>("Slider");
		_btnRecharge = _window.FindChild<QWButton>("BtnRecharge");

		_btnRecharge.onClickFunc = OnBtnRechargeClicked;
		_txtVipInfoLevel = _window.FindChild<QWText>("VipInfo/VipLevel");
		_txtVipRewardDes = _window.FindChild<QWText>("VipInfo/DesLabel");
		_txtVipPrivileges = _window.FindChild<QWText>("VipInfo/Scroll View/Viewport/Content/QWText");
		_btnPreLevel = _window.FindChild<QWButton>("VipInfo/BtnPre");
		_btnNextLevel = _window.FindChild<QWButton>("VipInfo/BtnNext");
		_btnPreLevel.onClickFunc = OnBtnPreClicked;
		_btnNextLevel.onClickFunc = OnBtnNextClicked;
	}

	private void init()
	{		
		_curVipLevel = (int)DataModule<DataUser>.Instance.vipLevel;
		_maxVipLevel = DataModule<DataVip>.Instance.MaxVipLevel();
		if(_curVipLevel == 0)
		{
			_tempVipLevel = 1;
		}else
		{
			_tempVipLevel = _curVipLevel;
		}
		_txtVipRewardDes.gameObject.SetActive(true);
	}
	
	protected override void onShow()
	{
		base.onShow();
		init();
		OnTempVipLevelChange();
		RefreshVipExp();
		RefreshVipPrivileges();
	}

	private void RefreshVipExp()
	{
		float expCur = 0, expMax = 1, needRecharge = 0;
		LanvoVex.tDictVip VipInfoCur;
		_txtVipLevel.text = _curVipLevel.ToString();
		// At the maximum level the bar is full and the next-level text is hidden.
		if (_curVipLevel == _maxVipLevel)
		{
			_vipExpSlider.value = 1;
			_goVipExp.SetActive(false);
			return;
		}
		_goVipExp.SetActive(true);
		// Below level 1, progress is total recharge against level 1's VIP_EXP. For example,
		// recharge 30 against VIP_EXP 100 gives 0.3, with 70 still needed.
		if (_curVipLevel <= 0)
		{
			VipInfoCur = DataModule<DataVip>.Instance.GetVipData(1);
			expCur = DataModule<DataUser>.Instance.totalRechge;
			expMax = VipInfoCur.VIP_EXP;
			needRecharge = expMax - expCur;
		}
		else
		{
			VipInfoCur = DataModule<DataVip>.Instance.GetVipData(_curVipLevel);
			if(!VipInfoCur.IsNullOrDestroyed())
			{
				// Progress within the band from VIP_EXP to VIP_EXP_Interval. For example, 100 to
				// 500 with recharge 300 gives 200/400 = 0.5, with 200 needed. If the row is
				// missing, expMax stays 1, so the bar shows 0.
				expMax = VipInfoCur.VIP_EXP_Interval - VipInfoCur.VIP_EXP;
				expCur = (long)DataModule<DataUser>.Instance.totalRechge - VipInfoCur.VIP_EXP;
				needRecharge = VipInfoCur.VIP_EXP_Interval - (long)DataModule<DataUser>.Instance.totalRechge;
			}
		}
		_vipExpSlider.value = expCur / expMax;
	
		_txtVip.text = string.Format(LanguageManager.getValueEx(10110001), needRecharge.ToString(), (_curVipLevel + 1).ToString());
		
		//调整位置
		float width = _txtNeedRecharge.preferredWidth;
		Vector2 pos = _vipExpBasePos;
		// Offset from the original position by half the measured width of the recharge text.
		_goVipExp.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x + width / 2, pos.y);
	}

	private void RefreshVipPrivileges()
	{	
		// Heading is made of the localized prefix, the browsed level and the localized suffix.
		_txtVipInfoLevel.text = LanguageManager.getValueEx(2041) + _tempVipLevel + LanguageManager.getValueEx(10110004);
		_txtVipPrivileges.text = DataModule<DataVipPrivileges>.Instance.GetVipPrivleges(_tempVipLevel);
	}

	private void OnBtnRechargeClicked()
	{
		// Cached windows are cleared before handing over to the recharge flow.
		WindowManager.ClearCacheWindows();
		MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.GoCharge();
	}

	/// <summary>
	/// Clamps _tempVipLevel into 1..max and shows only the buttons that have a level to move to.
	/// When max is 1 or less, both buttons are hidden and the level is forced to 1.
	/// </summary>
	private void OnTempVipLevelChange()
	{
		if(_tempVipLevel <= 1)
		{
			_tempVipLevel = 1;
			_btnPreLevel.gameObject.SetActive(false);
			_btnNextLevel.gameObject.SetActive(_tempVipLevel < _maxVipLevel);
		}
		else if(_tempVipLevel < _maxVipLevel)
		{
			_btnPreLevel.gameObject.SetActive(true);
			_btnNextLevel.gameObject.SetActive(true);
		}
		else
		{
			_tempVipLevel = _maxVipLevel;
			_btnNextLevel.gameObject.SetActive(false);
			_btnPreLevel.gameObject.SetActive(true);
		}
	}

	
	/// <summary>
	/// Changes only the browsed level and the privilege text; the progress bar keeps showing the
	/// actual level.
	/// </summary>
	private void OnBtnPreClicked()
	{
		if (_tempVipLevel > 1)
		{
			--_tempVipLevel;
		}
		
		OnTempVipLevelChange();
		RefreshVipPrivileges();
	}

	private void OnBtnNextClicked()
	{
		// Incrementing stops at the maximum, so a click there only re-clamps and redraws the same
		// text.
		if (_tempVipLevel < _maxVipLevel)
		{
			++_tempVipLevel;
		}
		
		OnTempVipLevelChange();
		RefreshVipPrivileges();
	}
	
}
