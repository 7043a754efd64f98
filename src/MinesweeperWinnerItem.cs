/*
 * Shows a winner's name as a broadcast item. OnInitView must run before SetName or ItemLength,
 * because both use the Name text it looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

public class MinesweeperWinnerItem : BroadcastItemBase
{
    private QWText _name;

    protected override void OnInitView()
    {
		base.onAwake ();

        _name = _transform.FindChild<QWText>("Name", false);
    }

    public void SetName(string name)
    {
        _name.text = name;
    }

    public override void SetData(QWData.BroadcastModel model)
    {
    }

    public override float ItemLength()
    {
        // Item length is the measured width of the current name text plus a fixed 86.
        return GlobalTool.lengthOfText(_name, _name.text) + 86f;
    }
}
