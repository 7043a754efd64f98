/*
 * Shows one bet amount on a button and, when the button is clicked, sends that amount through
 * EventSystem as the payload of Event_Minesweeper.BetBtnClick.
 */
using UnityEngine;
using QWData;
using QWLib;
using System;
public class MinesweeperBetItem : QWMonoBehaviour
{
	private QWButton _betBtn;

	private QWText _betText;

	private uint _magnification;

	protected override void OnInitView()
	{
		base.OnInitView();
		this._betBtn = base._transform.GetComponent<QWButton>();
		this._betText = base._transform.FindChild<QWText>("QWText", false);
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		this._betBtn.onClickFunc = new Action(this.OnBetBtnClick);
	}

	private void OnBetBtnClick()
	{
		// The payload is the stored field, so until SetMagnification runs a click sends zero.
		EventSystem.SendEvent(Event_Minesweeper.BetBtnClick, this._magnification);
	}

	public void SetMagnification(uint num)
	{
		this._magnification = num;
		this._betText.text = this._magnification + string.Empty;
	}
}
