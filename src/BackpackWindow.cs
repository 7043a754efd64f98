/*
 * Backpack window that links three category toggles to a BackpackPanel. On start it asks the
 * backpack manager for the whole item list. When the list event arrives, it tells the panel to
 * show whichever category's toggle is on.
 */
using UnityEngine;
using QWLib;
using static QWLib.Utility;
using QWData;
using UnityEngine.UI;

public class BackpackWindow : WindowBase
{
	private Toggle _toggProp;
	private Toggle _toggEquip;
	private Toggle _toggBox;

	private BackpackItemType _curSelectType;

	private BackpackPanel _backpackPanel;

	protected override void OnInitView ()
	{
		base.OnInitView ();
		_toggProp = _window.FindChild<Toggle> ("ToggleGroup/ToggProp");
		_toggEquip = _window.FindChild<Toggle> ("ToggleGroup/ToggEquip");
		_toggBox = _window.FindChild<Toggle> ("ToggleGroup/ToggBox");
		// The box toggle is hidden from setup on, so its listener and its branch in
		// OnRecvBackpackItemInfoList run only if something else shows and turns it on.
		_toggBox.gameObject.SetActive (false);
		_backpackPanel = _window.FindChild<BackpackPanel> ("Backpack");
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		Register (Event_Backpack.OnRecvBackpackItemInfoList, OnRecvBackpackItemInfoList);
		// Toggle handlers react only to turning on, and pass false where the list-received handler
		// passes true.
		_toggProp.onValueChanged.AddListener (((isOn) => {
			if (isOn) {
				_backpackPanel.SelBackpackItemType (BackpackItemType.Prop, false);
			}
			}));
		_toggEquip.onValueChanged.AddListener (((isOn) => {
			if (isOn) {
				_backpackPanel.SelBackpackItemType (BackpackItemType.Equip, false);
			}
			}));
		_toggBox.onValueChanged.AddListener (((isOn) => {
			if (isOn) {
				_backpackPanel.SelBackpackItemType (BackpackItemType.Box, false);
			}
			}));
	}

	protected override void onStart()
	{
		base.onStart();
		// Unknow with 0 is the request made at start; every category is then picked from the same
		// received list.
		MonoManagerBase<BackpackManager, IBackpackManager>.Instance.ReqBackpackItemInfoList (true, BackpackItemType.Unknow,0);
	}

	void OnRecvBackpackItemInfoList(int id , object param)
	{
		// The first toggle that is on wins, checked as Prop, Equip, Box. If none is on, Unknow is
		// passed.
		BackpackItemType type;
		if (_toggProp.isOn) {
			type = BackpackItemType.Prop;
		} else if (_toggEquip.isOn) {
			type = BackpackItemType.Equip;
		} else if (_toggBox.isOn) {
			type = BackpackItemType.Box;
		} else {
			type = BackpackItemType.Unknow;
		}
		_backpackPanel.SelBackpackItemType (type, true);
	}
}
