/*
 * Collects six toggles named btnRedNumber1 to btnRedNumber6 under one ToggleGroup, and whenever
 * one is switched on sends Event_Minesweeper.BetNumberClick carrying the number printed on the
 * active toggle's QWText label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QWData;
using QWLib;
public class MinesweeperBetNumberLayout : QWMonoBehaviour
{
	private ToggleGroup _toggleGroup;

	private List<Toggle> _toggleList = new List<Toggle>();

	protected override void OnInitView()
	{
		base.OnInitView();
		this._toggleGroup = base._transform.GetComponent<ToggleGroup>();
		for (int i = 0; i < 6; i++)
		{
			Toggle toggle = UITools.findChild<Toggle>(this._transform, "btnRedNumber" + (i + 1), false);
			toggle.onValueChanged.AddListener(new UnityAction<bool>(this.onToggleValueChanged));
			this._toggleList.Add(toggle);
		}
	}

	private void onToggleValueChanged(bool isOn)
	{
		// Calls for a toggle switching off are dropped, so moving the selection within the group
		// sends one event rather than two.
		if (!isOn)
		{
			return;
		}
		EventSystem.SendEvent(Event_Minesweeper.BetNumberClick, this.getIndexOfActiveToggle());
	}

	private uint getIndexOfActiveToggle()
	{
		using (IEnumerator<Toggle> enumerator = this._toggleGroup.ActiveToggles().GetEnumerator())
		{
			// Only the first active toggle is read: a label of "3" gives 3, no active toggle gives
			// 0, and label text that is not a whole number makes uint.Parse throw.
			if (enumerator.MoveNext())
			{
				Toggle current = enumerator.Current;
				string text = current.GetComponent<Transform>().FindChild<QWText>("QWText", false).text;
				return uint.Parse(text);
			}
		}
		return 0u;
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
	}

	protected override void onStart()
	{
		base.onStart();
	}
}
