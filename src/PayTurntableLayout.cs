/*
 * Drives one of three paid spin wheels (PayFirst, PaySecond, PayThird, chosen by the inherited
 * index) from the shared DataLoginTurntableV2 state. OnInitView finds the widgets and at once
 * calls OnRecvOpActiDetial, so the wheel matches the stored status before any server message
 * arrives. Only the PayFirst wheel owns the start button, tip text and arrow. Its click either
 * starts a recharge or sends a draw request. The draw reply lands in OnRecvOpActiDo, which picks a
 * stop slot and a finish callback that shows the award.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using QWLib;
using QWData;

public class PayTurntableLayout : TurntableLayout
{
	/// <summary>
	/// Set only on the PayFirst wheel; on the other wheels these stay null, so code that touches
	/// them is reached only through PayFirst paths.
	/// </summary>
	private QWButton _beginBtn;
	private GameObject _tipArrow;
	private QWText _drawTip;
	private QWText _reward;
	[MethodImpl(MethodImplOptions.NoInlining)]
	public PayTurntableLayout()
	{
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnInitView()
	{
		base.OnInitView();
		_reward = Extension.FindChild<QWText>(_transform, "TurntableBg/Flash/CommodityLight/Nub", false);
		SetRewardEffect(false);
		// The button stays disabled until a price is fetched or a notice or status allows drawing.
		if (index == QWData.TurntableIndexEnum.PayFirst)
		{
			_beginBtn = Extension.FindChild<QWButton>(_transform, "Circle", false);
			_drawTip = Extension.FindChild<QWText>(_transform, "Circle/DrawTip", false);
			_tipArrow = Extension.FindChildObj(_transform, "TipsArrow", false);
			_tipArrow.SetActive(true);
			_beginBtn.SetEnable(false, false);
		}
		// Renders the current stored status right away; the event id and null parameter are not
		// read here.
		OnRecvOpActiDetial(1, null);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		if (index == QWData.TurntableIndexEnum.PayFirst)
		{
			_beginBtn.onClickFunc = new Action(OnBeginBtnClick);
			// These events are subscribed only by the PayFirst wheel, so the button and tip fields
			// they use exist.
			Register(Event_LoginTurntableV2.RecvOpActiNotice, new OnEventFunc(OnRecvOpActiNotice));
			Register(Event_LoginTurntableV2.PayButtonActive, new OnEventFunc(OnActiveButton));
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnActiveButton(int nEvent, object param)
	{
		// The event parameter must be a boxed bool, or the cast throws.
		_beginBtn.SetEnable((bool)param, true);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnRecvOpActiNotice(int nEvent, object param)
	{
		_drawTip.text = QWLib.LanguageManager.getValueEx(10530001);
		_tipArrow.SetActive(false);
		_beginBtn.SetEnable(true, true);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnBeginBtnClick()
	{
		// Unpaid starts a purchase built from RechargeData, which OnVipRechargeItemsGotten filled.
		// PayAvailable asks the server for a draw. Other statuses do nothing.
		var data = QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance;
		if (data.TurntableStatus == QWData.TurntableStatusEnum.Unpaid)
		{
			QWData.TurntableRechargeModel rechargeData = data.RechargeData;
			QWLib.IClientInfo client = QWLib.MonoManagerBase<QWLib.ClientManager, QWLib.IClientManager>.Instance.client;
			int alnonixFrom = client.firstSdkAlnonixFrom;
			// On iOS, the second SDK source is used only when the iOS charge switch is on;
			// otherwise the first source stays.
			if (GlobalTool.IsiOS())
			{
				bool iosChargeSwitch = QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag(SwitchDefine.IOS_CHARGE_SWITCH, false);
				if (iosChargeSwitch)
				{
					alnonixFrom = client.secondSdkAlnonixFrom;
				}
			}
			QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.alnonix(new QWLib.RechargeItem(rechargeData.rechargeId, QWLib.RechargeType.Nomarl, alnonixFrom, rechargeData.name, rechargeData.price), new QWLib.AlnonixOnSuccCallback(onRechargeSuccess));
		}
		else if (data.TurntableStatus == QWData.TurntableStatusEnum.PayAvailable)
		{
			QWLib.ActivityMgrBase<QWLib.LoginTurntableV2Manager, QWLib.ILoginTurntableV2Manager>.Instance.ReqOpActiDo("1");
			// Disabled at once so repeated clicks cannot send a second draw request before the
			// reply comes back.
			_beginBtn.SetEnable(false, true);
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnRecvOpActiDo(int nEvent, object param)
	{
		base.OnRecvOpActiDo(nEvent, param);
		QWData.TurntableTypeEnum type = (QWData.TurntableTypeEnum)param;
		// Replies for non-Pay turntables are ignored here.
		if (type != QWData.TurntableTypeEnum.Pay)
		{
			return;
		}
		var result = QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.PayAwardResult;
		int endIndex;
		if (index == QWData.TurntableIndexEnum.PayFirst)
		{
			endIndex = (int)result.TurntableOneIndex;
			// The first wheel's server index counts from 1, with 0 wrapping to the last slot:
			// index 1 stops on slot 0, and index 0 stops on slot CONST_COUNT - 1.
			if (endIndex != 0)
			{
				SetEndAngle((int)result.TurntableOneIndex - 1);
			}
			else
			{
				endIndex = CONST_COUNT - 1;
				SetEndAngle(endIndex);
			}
			SetOnFinishCallback(new TurntableLayout.OnFinishCallback(onRecActiveDo_TurntableEnd_One));
		}
		else if (index == QWData.TurntableIndexEnum.PaySecond)
		{
			// The offset of 2 wraps once: an index of CONST_COUNT - 1 becomes slot 1. A single
			// subtraction assumes the index is below CONST_COUNT.
			endIndex = (int)result.TurntableTwoIndex + 2;
			if (endIndex >= CONST_COUNT)
			{
				endIndex -= CONST_COUNT;
			}
			SetEndAngle(endIndex);
			SetOnFinishCallback(new TurntableLayout.OnFinishCallback(onRecActiveDo_TurntableEnd_Two));
		}
		else
		{
			// Same wrap with an offset of 1: an index of CONST_COUNT - 1 becomes slot 0.
			endIndex = (int)result.TurntableThreeIndex + 1;
			if (endIndex >= CONST_COUNT)
			{
				endIndex -= CONST_COUNT;
			}
			SetEndAngle(endIndex);
			SetOnFinishCallback(new TurntableLayout.OnFinishCallback(onRecActiveDo_TurntableEnd_Three));
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnRecvOpActiDetial(int nEvent, object param)
	{
		base.OnRecvOpActiDetial(nEvent, param);
		var data = QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance;
		// This compares the status's numeric value, so every status at or below 3 shares this
		// branch.
		if ((int)data.TurntableStatus <= 3)
		{
			if (index == QWData.TurntableIndexEnum.PayFirst)
			{
				// The price request runs only for the first wheel. Its callback fills RechargeData
				// and enables the button.
				QWLib.ManagerBase<QWLib.VipRechargeManager, IVipRechargeManager>.Instance.ReqVipRechargeItems(QWData.VipRechargeType.LoginTurntableV2, false, new QWLib.OnVipRechargeItemsGotten(OnVipRechargeItemsGotten));
			}
			SetRewardEffect(false);
		}
		else if (data.TurntableStatus == QWData.TurntableStatusEnum.PayAvailable)
		{
			if (index == QWData.TurntableIndexEnum.PayFirst)
			{
				_tipArrow.SetActive(false);
				_drawTip.text = QWLib.LanguageManager.getValueEx(10530001);
				_beginBtn.SetEnable(true, true);
			}
			SetRewardEffect(false);
		}
		else if (data.TurntableStatus == QWData.TurntableStatusEnum.PayUnAvailable)
		{
			SetRewardEffect(true);
			int position;
			if (index == QWData.TurntableIndexEnum.PayFirst)
			{
				_tipArrow.SetActive(false);
				_drawTip.text = QWLib.LanguageManager.getValueEx(10530002);
				_beginBtn.SetEnable(false, false);
				// The slot mapping matches OnRecvOpActiDo, so a finished draw shown after reload
				// sits on the same slot the spin stopped at.
				position = (int)data.PayAwardResult.TurntableOneIndex;
				if (position != 0)
				{
					SetTurntablePosition((int)data.PayAwardResult.TurntableOneIndex - 1);
				}
				else
				{
					position = CONST_COUNT - 1;
					SetTurntablePosition(position);
				}
				SetReward(data.PayAwardResult.TurntableOneAward);
			}
			else if (index == QWData.TurntableIndexEnum.PaySecond)
			{
				position = (int)data.PayAwardResult.TurntableTwoIndex + 2;
				if (position >= CONST_COUNT)
				{
					position -= CONST_COUNT;
				}
				SetTurntablePosition(position);
				SetReward(data.PayAwardResult.TurntableTwoAward);
			}
			else
			{
				position = (int)data.PayAwardResult.TurntableThreeIndex + 1;
				if (position >= CONST_COUNT)
				{
					position -= CONST_COUNT;
				}
				SetTurntablePosition(position);
				SetReward(data.PayAwardResult.LoginBonus);
			}
		}
		// Whatever the status, the third wheel labels every slot as a multiplier: a stored value
		// of 150 shows as "x1.5".
		if (index == QWData.TurntableIndexEnum.PayThird)
		{
			for (int i = 0; i < CONST_COUNT; i++)
			{
				_tableTexts[i].text = "x" + (data.RewardList[(int)index].RewardList[i] * 1.0 / 100.0);
			}
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetData(List<VipRechargeItem> items)
	{
		// RechargeData is overwritten only when exactly one item comes back; with more, the
		// earlier values stay.
		if (items.Count == 1)
		{
			QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.RechargeData.rechargeId = (uint)items[0].rechargeId;
			QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.RechargeData.name = items[0].name;
			QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.RechargeData.price = items[0].price;
			QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.RechargeData.position = items[0].position;
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetReward(uint num)
	{
		// Resets the mask rotation to zero before the reward effect is shown.
		_rewardMask.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		SetRewardEffect(true);
		if (this.index == QWData.TurntableIndexEnum.PayThird)
		{
			// Third-wheel rewards are hundredths shown as a multiplier, so 250 gives "x2.5"; the
			// other wheels show the raw integer.
			_reward.text = string.Concat(new object[]
			{
				"x",
				(double)num * 1.0 / 100.0
			});
		}
		else
		{
			_reward.text = string.Concat(new object[]
			{
				num,
				string.Empty
			});
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void onRechargeSuccess(RechargeItem o)
	{
		QWLib.QWDebug.Info("充值成功");
		// After payment the button stays disabled; the PayButtonActive or RecvOpActiNotice events
		// enable it again.
		_beginBtn.SetEnable(false, true);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void onRecActiveDo_TurntableEnd_One()
	{
		_drawTip.text = QWLib.LanguageManager.getValueEx(10530002);
		SetReward(QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.PayAwardResult.TurntableOneAward);
		// Only the first wheel's stop raises PayTurnStop.
		QWLib.EventSystem.SendEvent(Event_LoginTurntableV2.PayTurnStop, null);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void onRecActiveDo_TurntableEnd_Two()
	{
		SetReward(QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.PayAwardResult.TurntableTwoAward);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void onRecActiveDo_TurntableEnd_Three()
	{
		SetReward(QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.PayAwardResult.LoginBonus);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnVipRechargeItemsGotten(List<VipRechargeItem> items)
	{
		// Needs a non-null, non-empty list; otherwise the tip and button stay as they were.
		if (!Extension.IsNullOrDestroyed(items) && items.Count > 0)
		{
			SetData(items);
			// The price is formatted into the localized tip from RechargeData, so it reflects
			// SetData's write when one item came back.
			this._drawTip.text = string.Format(QWLib.LanguageManager.getValueEx(10530004), QWData.DataActivityBase<QWData.DataLoginTurntableV2>.Instance.RechargeData.price);
			this._beginBtn.SetEnable(true, true);
		}
	}
}
