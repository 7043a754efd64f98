/*
 * Shows a localized ticket message for the local player's score and gun level. When anti-addiction
 * limits profit, an extra line is added. The message replaces any previous one, because
 * show(string) returns the existing children to the pool before showing the new text.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using QWLib;
using QWData;

public interface IShowTicketInfoMgr : IShowNotifyMgr
{
	void show(uint uin, int score, int gunLevel);
}

public class ShowTicketInfoMgr : ShowNotifyMgr, IShowTicketInfoMgr
{
	public ShowTicketInfoMgr()
	{
	}

	protected override void onAwake()
	{
		prefab = "TicketInfo";
		path = "GameScene/ShowText/TicketInfo/TicketInfo";
	}

	/// <summary>
	/// Results for any other player, whose uin differs from the local user's, are ignored.
	/// </summary>
	public void show(uint uin, int score,int gunLevel)
	{
		//不是自己中的，不显示
		if (uin != DataModule<DataUser>.Instance.uin)
			return;
		
		StringBuilder sb = new StringBuilder();

		sb.Append(LanguageManager.getValueEx(11000119));
		sb.Append(score);
		sb.Append("*");
		// Integer division: a level below 100 is divided by 10, otherwise by 100, so 50 gives 5
		// and 250 gives 2.
		sb.Append(gunLevel < 100 ? gunLevel / 10 : gunLevel / 100);
		sb.Append("</color>");
		sb.Append(LanguageManager.getValueEx(11000120));
		sb.Append("\n");
		sb.Append(LanguageManager.getValueEx(11000121));
		// HalfProfit and NullProfit each add their own notice on a new line; any other status adds
		// nothing.
		if (MonoManagerBase<AntiAddictionManager, IAntiAddictionManager>.Instance.AntiAddictionStatus == AntiAddictionStatusType.HalfProfit)
		{
			sb.Append("\n");
			sb.Append(LanguageManager.getValueEx(10220004));
		}
		else if (MonoManagerBase<AntiAddictionManager, IAntiAddictionManager>.Instance.AntiAddictionStatus == AntiAddictionStatusType.NullProfit)
		{
			sb.Append("\n");
			sb.Append(LanguageManager.getValueEx(10220005));
		}

		show(sb.ToString());		
	}

	/// <summary>
	/// Every child is recycled before base.show runs, so items from earlier calls do not build up.
	/// </summary>
	public override void show(string msg)
	{
		//清走clone的子对象
		foreach ( Transform child in _transform )
		{
			MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(child.gameObject);
		}

		base.show(msg);
	}
}
