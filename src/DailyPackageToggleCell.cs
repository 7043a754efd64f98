/*
 * Shows one row in the daily package list and reports when it becomes selected. init stores the
 * row's DailyPackageToggleItem and show draws its name, selection state, toggle group and tips
 * label from it. When the toggle turns on, the row broadcasts its item so the detail panel shows
 * that package. isSelected is written back on every change so a later show restores the selection.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class DailyPackageToggleCell : UITableItemBase
{
    private QWText _cellName;
    private GameObject _goTips;
    private QWText _txtTips;
    private DailyPackageToggleItem _data;
    private Toggle _toggle;

    private void Awake()
    {
        _cellName = UITools.findChild<QWText>(_transform, "Text");
        _goTips = _transform.FindChild("Tips").gameObject;
        _txtTips = UITools.findChild<QWText>(_transform, "Tips/Text");
        _toggle = GetComponent<Toggle>();
        _toggle.onValueChanged.AddListener(OnToggChange);
    }

    /// <summary>
    /// Only switching on sends the event; both on and off are stored in isSelected.
    /// </summary>
    private void OnToggChange(bool isOn)
    {
        if (isOn)
        {
            EventSystem.SendEvent(Event_UI.OnDailyPackageToggleChange, _data);
        }

        _data.isSelected = isOn;
    }

    public override void Clear()
    {
        _data = null;
    }

    public override void init(object data)
    {
        _data = (DailyPackageToggleItem)data;
    }

    public override void show()
    {
        // The object is switched off while its fields are set and back on at the end.
        _gameObject.SetActive(false);
        _cellName.text = _data.toggleName;
        _toggle.isOn = _data.isSelected;
        _toggle.group = _data.toggleGroup;
        // The tips label shows for every type except SHOW_CONTENT; only SHOW_BTN and SHOW_TIPS set
        // its text, so other types keep the previous text.
        _goTips.SetActive(_data.tipsType != TipsType.SHOW_CONTENT);

        if (_data.tipsType == TipsType.SHOW_BTN)
        {
            _txtTips.text = LanguageManager.getValueEx(10170006);
        }
        else if (_data.tipsType == TipsType.SHOW_TIPS)
        {
            _txtTips.text = LanguageManager.getValueEx(10170002);
        }

        _gameObject.SetActive(true);
    }
}
