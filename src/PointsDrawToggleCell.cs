/*
 * A toggle button for one gear in the points-draw gear list. Every cell listens for the SelectGrap
 * event and turns itself on only when the broadcast gear equals its own index. When the user
 * switches a cell on, it stores its index as `CurrentSelectGear` and broadcasts it, which switches
 * the other cells and the window's reward list. Selection state is mirrored into the shared
 * `GearInformationModel`.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class PointsDrawToggleCell : UITableItemBase  {

    private Toggle _toggle;
    private GearInformationModel _data;
    private QWText _btnName;

    /// <summary>
    /// Holds the gear number taken from `_data.Gear` in `show`; it is compared against event
    /// parameters and `CurrentSelectGear`.
    /// </summary>
    private int _index;

    protected override void onAwake()
    {
        _toggle = _transform.GetComponent<Toggle>();
        _btnName = UITools.findChild<QWText>(_transform, "Text", false);
        this.Register(Event_PointsDraw.SelectGrap, RefreshReward);
        _toggle.onValueChanged.AddListener(OnToggChange);

    }

    void RefreshReward( int nEvent,  object param)
    {
        // The parameter must be a boxed int gear index.
        int selectgear = (int)param;
        if (_index == selectgear)
            _toggle.isOn = true;
        else
            _toggle.isOn = false;
    }

    private void OnToggChange(bool isOn)
    {
        if(isOn)
        {
            // This check stops a loop. When a cell is turned on by `RefreshReward`,
            // `CurrentSelectGear` already equals its index, so it returns instead of broadcasting
            // again.
            if (DataModule<DataPointsDraw>.Instance.CurrentSelectGear == _index)
                return;
            DataModule<DataPointsDraw>.Instance.CurrentSelectGear = _index;
            EventSystem.SendEvent(Event_PointsDraw.SelectGrap, _index);
        }
        // This runs for both on and off, so deselected cells clear their model flag too.
        _data.IsSelect = isOn;       
    }

    public override void Clear()
    {
        _data = null;

    }

    public override void init(object data)
    {
        _data = (GearInformationModel)data;
    }

    public override void show()
    {
        _btnName.text = _data.GearName;
        _toggle.isOn = _data.IsSelect;
        // All cells share the group that the window puts on every model, which keeps only one
        // toggle on.
        _toggle.group = _data.toggleGroup;
        _index = (int)_data.Gear;
        // The initially selected cell announces itself, so the window's reward list follows it
        // when the table is built.
        if(_toggle.isOn)
        {
            DataModule<DataPointsDraw>.Instance.CurrentSelectGear = _index;
            EventSystem.SendEvent(Event_PointsDraw.SelectGrap, _index);
        }
    }
}
