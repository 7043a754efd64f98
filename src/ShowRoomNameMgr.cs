/*
 * Shows the current room's name once, when the component starts, through the inherited
 * show(string); an empty string is shown when there is no room or no name.
 */
using UnityEngine;
using UnityEngine.UI;

using QWLib;
using QWData;
using LanvoVex;
using DG.Tweening;

public class ShowRoomNameMgr : ShowNotifyMgr
{
	public ShowRoomNameMgr()
	{
	}

	protected override void onAwake()
	{
		prefab = "RoomName";
		path = "GameScene/ShowText/RoomName/RoomName";
	}
	
	protected override void onStart()
	{		
		show(getRoomName());
	}

	private string getRoomName()
	{
		//获取当前的房间信息
		IRoomInfo info = DataGame.Instance.room;
		if (info.IsNullOrDestroyed())
			return string.Empty;
		// The room config row for the same id wins over this room-list entry; the list name is
		// used only when no config row exists.
		RoomItem item = DataModule<DataRoomList>.Instance.getRoomInfo(info.roomId);
		//读取房间配置
		tdictroom cfg = DictManager.Instance.getConfigById<tdictroom>(tdictroom.ItemDefine.ROOM_ID, info.roomId);
		
		//根据国际化语言KEY，取得国际化语言
		if (!cfg.IsNullOrDestroyed())
			return LanguageManager.getValueEx(cfg.ROOM_NAME_KEY);
		if (item != null && !item.name.IsNullOrEmpty())
			return item.name;
		return string.Empty;
	}
}
