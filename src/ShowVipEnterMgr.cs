/*
 * Announces a VIP player's entry at their seat, using the VIP level as the text. show() requires
 * the local user to be a VIP and the VIP_BUTTON switch to be on, and show(user) skips any user
 * whose level is zero.
 */
using UnityEngine;
using UnityEngine.UI;

using QWLib;
using QWData;

public class ShowVipEnterMgr : ShowSeatNotifyMgr
{
	public ShowVipEnterMgr()
	{
	}

	protected override void onAwake()
	{
		prefab = "VipEnter";
		path = "GameScene/ShowText/VipEnter/VipEnter";
	}

	public override void show()
	{
		if (DataModule<DataUser>.Instance.vipLevel <= 0u)	//只显示VIP用户
			return;

		//获取自己的VIP等级
		if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.VIP_BUTTON))
		{
			IRoomUser user = DataGame.Instance.room.getSelf();
			
			show(user); 
		}
	}

	public override void show(IRoomUser user)
	{
		if (user.vipLevel <= 0u)
			return;
		//显示用户VIP等级
		string msg = string.Format("{0}", user.vipLevel);
		
		show(msg, user.seat);
	}
}
