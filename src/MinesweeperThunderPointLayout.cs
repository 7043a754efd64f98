/*
 * Turns ten number toggles into a picker: when one switches on, the number written in its label is
 * sent as a thunder point click event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
public class MinesweeperThunderPointLayout : QWMonoBehaviour
{
    private ToggleGroup _toggleGroup;
    private List<Toggle> _toggleList = new List<Toggle>();
    protected override void OnInitView()
    {
        base.OnInitView();

        _toggleGroup = _transform.GetComponent<ToggleGroup>();

        // Children btnPointNumber0 to btnPointNumber9 must exist, and each shares one listener.
        for (int i = 0; i < 10; i++)
        {
            Toggle t = UITools.findChild<Toggle>(_transform, "btnPointNumber" + i);
            t.onValueChanged.AddListener(onToggleValueChanged);

            _toggleList.Add(t);
        }
    }

    void onToggleValueChanged(bool isOn)
    {
        // Ignore the off call a toggle gets when another toggle in the group turns on.
        if (!isOn) return;
        EventSystem.SendEvent(Event_Minesweeper.ThunderPointClick, getIndexOfActiveToggle());
    }

    private int getIndexOfActiveToggle()
    {
        // Returns the label number of the first active toggle, not its list index; non-numeric
        // text makes Parse throw, and no active toggle yields 0.
        foreach (var item in _toggleGroup.ActiveToggles())
        {
            string itemText = item.transform.FindChild<QWText>("QWText").text;

            int num = int.Parse(itemText);
            return num;
        }
        return 0;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override  void onStart()
    {
        base.onStart();
    }
}
