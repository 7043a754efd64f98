/*
 * Marks the local player's seat. show() gets the self user and passes a localized text and that
 * seat to show(msg, seat). show(msg, seat) places a pooled notify item at the seat's herePoint,
 * records it in objDict, then activates the child named after the seat and runs its HereMaskItem.
 */
using UnityEngine;
using UnityEngine.UI;

using QWLib;
using QWData;
using DG.Tweening;

public class ShowHereMgr : ShowSeatNotifyMgr
{
	public ShowHereMgr()
	{
	}

	protected override void onAwake()
	{
		prefab = "Here";
		path = "GameScene/ShowText/Here/Here";
	}

	public override void show()
	{
		//获取自己
		IRoomUser user = DataGame.Instance.room.getSelf();
		if (user.IsNullOrDestroyed()) // 异常情况
			return;
		
		show(LanguageManager.getValueEx(11000107), user.seat);
	}

	public override void show(string msg, UserSeat seat)
	{
		ISeatInfo seatInfo = GameController.getUserSeat(seat);
		//创建出一个新的显示对象
		ShowNotifyItem item = getItem<ShowNotifyItem>();

		item.show(msg, seatInfo.herePoint);

		objDict[seat] = item.gameObject;

		showHereMask(seat);
	}

	private void showHereMask(UserSeat seat)
	{
		//获取到对应座位
		GameObject go = _transform.FindChild(seat.ToString()).gameObject;
		
		//显示对象
		go.SetActive(true);
		
		//添加组件
		HereMaskItem mi = go.GetComponent<HereMaskItem>();
		// The HereMaskItem is added only the first time; later calls reuse it.
		if ( mi == null )
		{
			mi = go.AddComponent<HereMaskItem>();
		}
		
		mi.show();
	}	
}
