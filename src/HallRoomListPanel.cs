/*
 * Runs the hall's room list: it fills three room items from the normal room list and routes two
 * extra room buttons to windows chosen by switches. At awake it looks up the child objects and
 * picks room 5's label and animation from the MORE_GAME and THEME switches. Start wires the
 * clicks, asks the server for the normal-area list every 15 seconds, and refills the items each
 * time the room-list-received event fires.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using QWPacket;
using QWData;
using QWLib;
using System.Runtime.CompilerServices;
using Beebyte.Obfuscator;

public class HallRoomListPanel : QWMonoBehaviour	{
	protected override void onAwake()	{
		base.onAwake();
		this._room1 = this._transform.FindChild<RoomListItem>("RoomItem1", false);
		this._room2 = this._transform.FindChild<RoomListItem>("RoomItem2", false);
		this._room3 = this._transform.FindChild<RoomListItem>("RoomItem3", false);
		this._room5 = this._transform.FindChild<QWButton>("RoomItem5/room", false);
		this._room5Animation = this._transform.FindChildObj("RoomItem5/room/Animation", false);
		this._room4 = this._transform.FindChild<QWButton>("RoomItem4/back", false);
		this._room4ComingSoon = this._transform.FindChildObj("RoomItem4/ComingSoon", false);
		this._room5Name = this._transform.FindChildObj("RoomItem5/room/Name", false);
		this._room5Name2 = this._transform.FindChildObj("RoomItem5/room/Name2", false);
		// The same MORE_GAME flag later picks which window room 5 opens, so the label shown
		// matches the click target.
		if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.MORE_GAME, false))		{
			this._room5Name.SetActive(true);
			this._room5Name2.SetActive(false);
		}		else		{
			this._room5Name.SetActive(false);
			this._room5Name2.SetActive(true);
		}
		// The animation plays only while the THEME switch is off.
		if (!this._room5Animation.IsNullOrDestroyed())		{
			this._room5Animation.SetActive(!DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.THEME, false));
		}
	}

	private void OnBtnRoom4Click()	{
		// With FISHING_COPY off, the click does nothing.
		if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.FISHING_COPY, false))		{
			WindowManager.AddWindow<FishingCopyWindow>(CreateWinMode.CloseCurWin, true, true, null);
		}
	}

	private void OnBtnRoom5Click()	{
		if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.MORE_GAME, false))		{
			WindowManager.AddWindow<ExtraGameWindow>(CreateWinMode.CloseCurWin, true, true, null);
			return;
		}
		WindowManager.AddWindow<ExtraGame2Window>(CreateWinMode.CloseCurWin, true, true, null);
	}

	private void Start()	{
		this._room4.onClickFunc = new Action(this.OnBtnRoom4Click);
		this._room5.onClickFunc = new Action(this.OnBtnRoom5Click);
		// A delay of 0 sends the first request right away; after that it repeats every 15 seconds.
		base.InvokeRepeating("freshCount", 0f, 15f);
		base.Register(Event_Hall.recvRoomList, new OnEventFunc(this.showItem));
	}

	/// <summary>
	/// Fills only as many items as there are rooms. With two rooms, _room2 and _room1 get entries 1
	/// and 0, and _room3 keeps its earlier data.
	/// </summary>
	private void showItem(int id, object param)	{
		RoomItem[] roomList = DataModule<DataRoomList>.Instance.getRoomList(RoomType.Normal);
		if (roomList.Length != 0 && roomList.Length >= 3)		{
			this._room3.setData(roomList[2]);
		}
		if (roomList.Length != 0 && roomList.Length >= 2)		{
			this._room2.setData(roomList[1]);
		}
		if (roomList.Length != 0 && roomList.Length >= 1)		{
			this._room1.setData(roomList[0]);
		}
	}

	[SkipRename]
	private void freshCount()	{
		ReqMsgBase.GetNewItem<ReqRoomList>().getList(AreaType.Normal);
	}

	private RoomListItem _room1;

	private RoomListItem _room2;

	private RoomListItem _room3;

	private QWButton _room5;

	private GameObject _room5ComingSoon;

	private GameObject _room5Animation;

	private QWButton _room4;

	private GameObject _room4ComingSoon;

	private GameObject _room5Name;

	private GameObject _room5Name2;
}
