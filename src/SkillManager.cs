/*
 * Keeps one SkillBase per PropsType and turns button clicks and server events into skill actions.
 * ExecSkill sends a use request when the item count is positive; otherwise it shows a prompt
 * offering to recharge or, with the ticket switch on, to go to the market. Event handlers
 * registered in onAwake finish the flow. A successful use response starts the skill, and a
 * cooldown notify sets the button's CD. An item count change redraws the button unless the skill
 * is waiting, and a buy response for a waiting skill clears the wait and, on result 0, sends the
 * use request.
 */
using System;
using System.Collections.Generic;
using QWData;
using QWLib;

public class SkillManager : QWMonoBehaviour, ISkillManager
{
	//
	// Fields
	//

	private Dictionary<PropsType, SkillBase> _skillList = new Dictionary<PropsType, SkillBase>();

	//
	// Methods
	//
	protected override void onAwake()
	{
		this._skillList.Clear();
	    // Each handler casts param to the packet type it expects for its event.
	    Register(Event_UI.recvUsePropsResponse, OnRecvExecRet);
		Register(Event_Backpack.OnRecvBuyBackpackItemResponse, OnRecvBuyBackpackItemResponse);
		Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
		Register(Event_UI.recvPropsCDResponse, SetCD);
	}

	/// <summary>
	/// 执行技能
	/// </summary>
	public void ExecSkill(PropsType type)
	{
		SkillBase skill = GetSkill(type);
		if(Extension.IsNullOrDestroyed(skill))
		{
			return;
		}
		// Clears any waiting state first, which also re-enables the button.
		skill.isWaitExec = false;
		BackpackItemInfoModel skillData = skill.GetData();
		if(Extension.IsNullOrDestroyed(skillData))
		{
			return;
		}
		// With a count of 3 it requests one use. With a count of 0 it falls through to the
		// purchase prompt.
		if(skillData.itemNum > 0u)
		{
			ReqExecSkill(skill.type);
			return;
		}
        // With the TICKET_EXCHANGE switch on (false if unset), the prompt has two buttons: left
        // opens charging and right opens the market window with argument 2. With it off, there is
        // a single centre charging button. Both paths log the same tracking event before showing
        // the prompt.
        if(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.TICKET_EXCHANGE, false))
        {
            QWLib.ManagerBase<QWLib.TrackEventManager, QWLib.ITrackEventManager>.Instance.TrackEventSimple(QWLib.TrackEventID.ID_9010001);
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.left, LanguageManager.getValueEx(2061), delegate
			{
				QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.GoCharge();
				QWLib.ManagerBase<QWLib.TrackEventManager, QWLib.ITrackEventManager>.Instance.TrackEventSimple(QWLib.TrackEventID.ID_9010003);
			});
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.right, LanguageManager.getValueEx(10150040), delegate
			{
				WindowManager.AddWindow<MarketWindow>(CreateWinMode.CloseCurWin, true, true, (object) 2);
				QWLib.ManagerBase<QWLib.TrackEventManager, QWLib.ITrackEventManager>.Instance.TrackEventSimple(QWLib.TrackEventID.ID_9010002);
			});
			MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10190020), string.Empty, true, true);
        }
        else
        {
            QWLib.ManagerBase<QWLib.TrackEventManager, QWLib.ITrackEventManager>.Instance.TrackEventSimple(QWLib.TrackEventID.ID_9010001);
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.center, LanguageManager.getValueEx(2061), delegate
			{
	            QWLib.MonoManagerBase<QWLib.ObdalixManger, QWLib.IObdalixManger>.Instance.GoCharge();
	            QWLib.ManagerBase<QWLib.TrackEventManager, QWLib.ITrackEventManager>.Instance.TrackEventSimple(QWLib.TrackEventID.ID_9010003);
			});
			MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10190020), string.Empty, true, true);
        }
	}

	protected string GetCurrencyDes(Currency.CurrencyType type)
	{
		// Maps a currency to its localized label. Ticket joins two strings, and any other type
		// uses a fallback label.
		switch (type)
		{
			case Currency.CurrencyType.Coin:
				return LanguageManager.getValueEx(10190033);
			case Currency.CurrencyType.Diamond:
				return LanguageManager.getValueEx(2054);
			case Currency.CurrencyType.Ticket:
				return LanguageManager.getValueEx(2055) + LanguageManager.getValueEx(2142);
			default:
				return LanguageManager.getValueEx(10000105);
		}
	}

	private uint GetConditionByType(Currency.CurrencyType type)
	{
		// Returns the user's balance in the given currency. Any other type falls back to the
		// diamond balance.
		switch (type)
		{
		case Currency.CurrencyType.Coin:
			return DataModule<DataUser>.Instance.coin;
		case Currency.CurrencyType.Diamond:
			return DataModule<DataUser>.Instance.diamond;
		case Currency.CurrencyType.Ticket:
			return DataModule<DataUser>.Instance.lottery;
		default:
			return DataModule<DataUser>.Instance.diamond;
		}
	}

	/// <summary>
	/// 获取技能
	/// </summary>
	public SkillBase GetSkill(PropsType type)
	{
		// Returns null for an unregistered type, and every caller checks for that.
		if (this._skillList.ContainsKey(type))
		{
			return this._skillList[type];
		}
		return null;
	}

	/// <summary>
	/// 技能CD
	/// </summary>
	private void SetCD(int id, object param)
	{
		// The cooldown value goes to SetCDTime, where 0 stops the CD.
		FishStructs.protoUserSkillDurationNotify sDNtfPacket = param as FishStructs.protoUserSkillDurationNotify;
		SkillBase skill = GetSkill((PropsType)sDNtfPacket.item_typeid);
		if(skill!=null)
		{
			skill.SetCDTime(sDNtfPacket.cd);
		}
	}

	private void OnBackpackItemNumChangeNotify(int id, object param)
	{
		// param arrives boxed as a uint item type id. The redraw is skipped while the skill is
		// waiting.
		uint itemTypeId = (uint) param;
		SkillBase skill = GetSkill((PropsType)itemTypeId);
		if(skill!=null)
		{
			if(!skill.isWaitExec)
			{
				skill.ShowBtn();
			}
		}
	}

	private void OnRecvBuyBackpackItemResponse(int id, object param)
	{
		BuyBackpackItemResultInfo info = (BuyBackpackItemResultInfo)param;
		SkillBase skill = GetSkill((PropsType)info.itemId);
		if(!Extension.IsNullOrDestroyed(skill))
		{
			// The wait flag is cleared whatever the result, re-enabling the button. Only result 0
			// goes on to request the use.
			if (skill.isWaitExec)
			{
				skill.isWaitExec = false;
				if (info.result == 0)
				{
					ReqExecSkill(skill.type);
				}
			}
		}
	}

	/// <summary>
	/// 请求使用道具
	/// </summary>
	private void ReqExecSkill(PropsType type)
	{   
        // Each request uses exactly one item.
        QWLib.MonoManagerBase<QWLib.PropsManager, QWLib.IPropsManager>.Instance.ReqUseProps((uint)type, 1u);
	}

	/// <summary>
	/// 技能执行请求的回复
	/// </summary>
	private void OnRecvExecRet(int id, object param)
	{
		FishStructs.protoUseItemResponse useItemPacket = param as FishStructs.protoUseItemResponse;
		// A nonzero result is ignored, so the skill is not started.
		if (useItemPacket.result == 0)
		{
			SkillBase skill = GetSkill((PropsType)useItemPacket.itemTypeId);
			if(!Extension.IsNullOrDestroyed(skill))
			{
				skill.StartSkill();
			}
		}
	}

	/// <summary>
	/// 添加技能
	/// </summary>
	public void AddSkill<T>(SkillButton btn) where  T : SkillBase, new()
	{
		// Init's result is not checked, so the skill is stored even without a valid button. The
		// indexer replaces any skill already registered for the same type.
		SkillBase skill = (SkillBase)Activator.CreateInstance<T>();
		skill.Init(btn);
		this._skillList[skill.type] = skill;
	}
}
