/*
 * Declares the recharge result codes, the recharge kinds and the callbacks that report a recharge.
 * IObdalixManger starts a recharge for a RechargeItem, with or without a success callback, and has
 * entry points for the charge guide and the charge screen.
 */
using UnityEngine;
using System.Collections.Generic;
namespace QWLib
{
	public enum AlnonixResultType
	{
		Fail=0,
		/// <summary>
		/// Failed has the same value as Fail, so the two compare equal.
		/// </summary>
		Failed=Fail,
		Succ=1,
		Cancel=2,
	}

	public enum RechargeType
	{
		None=0,
		Nomarl=1,
		VipPackage=2,
		NovicePackage=3,
	}
	
	public delegate void AlnonixResultFunc(AlnonixResultType type, object param);

	public delegate void AlnonixOnSuccCallback(RechargeItem item);

	public delegate void OnVipRechargeItemsGotten(List<QWData.VipRechargeItem> itemList);

	public interface IObdalixManger
	{
		bool InTuzing{ set; }
		
		bool alnonix(RechargeItem rechargeItem);
		
		bool GoChargeGuide();
		
		bool GoCharge();
		
		bool alnonix(RechargeItem rechargeItem, AlnonixOnSuccCallback func);
	}
}
