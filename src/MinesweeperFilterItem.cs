/*
 * Reports its FilterType, set in the inspector, through Event_Minesweeper.FilterClick each time
 * its Toggle changes value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QWData;
using QWLib;
public class MinesweeperFilterItem : QWMonoBehaviour
{
	public FilterType _type;

	private Toggle _toggle;

	protected override void OnInitView()
	{
		base.OnInitView();
		this._toggle = base._transform.GetComponent<Toggle>();
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		this._toggle.onValueChanged.AddListener(new UnityAction<bool>(this.onToggleValueChanged));
	}

	private void onToggleValueChanged(bool arg0)
	{
		// Sent for both on and off changes, since the bool argument is not checked.
		EventSystem.SendEvent(Event_Minesweeper.FilterClick, this._type);
	}

	protected override void onStart()
	{
		base.onStart();
	}
}
