/*
 * Account window with three toggles for user info, real name and setting. It remembers which
 * toggle was last selected and turns that toggle on each time the window is shown. A caller can
 * choose the toggle by passing a SelectedAccountToggleType as the window data; onShow reads this
 * value and then clears it. While the window is enabled, it closes when recvAuthenticationStatus
 * arrives. The real-name toggle is visible only when the REAL_NAME switch flag is set.
 */
using QWLib;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QWData;
using static QWLib.Utility;
using UnityEngine.EventSystems;

public class UserInfoWindow : WindowBase
{
    GameObject btnRealName;
    private Toggle _toggleUserInfo;
    private Toggle _toggleRealName;
    private Toggle _toggleSetting;
    public enum SelectedAccountToggleType
    {
        UserInfo = 0,
        RealName = 1,
        Setting = 2
    }

    private SelectedAccountToggleType _defaultSelectedType = SelectedAccountToggleType.UserInfo;
    protected override void OnInitView()
    {
        base.OnInitView();
        // The object at this path is also looked up as _toggleRealName; this reference is kept
        // only to show or hide it.
        btnRealName = _transform.FindChild("window/tableBtnList/btnRealName").gameObject;
        _toggleUserInfo = UITools.findChild<Toggle>(_window, "tableBtnList/btnBind");
        _toggleRealName = UITools.findChild<Toggle>(_window, "tableBtnList/btnRealName");
        _toggleSetting = UITools.findChild<Toggle>(_window, "tableBtnList/btnSetting");
        // All three listeners ignore which toggle fired and which value it sent, and reread the
        // state of every toggle.
        _toggleUserInfo.onValueChanged.AddListener(value => OnToggleValueChanged(value));
        _toggleRealName.onValueChanged.AddListener(value => OnToggleValueChanged(value));
        _toggleSetting.onValueChanged.AddListener(value => OnToggleValueChanged(value));
    }

    private void OnEnable()
    {
        this.Register((Enum)Event_Hall.recvAuthenticationStatus, new OnEventFunc(this.ReleaseWindow));
        // Visibility is re-evaluated each time the window is enabled, so a change to the switch
        // takes effect on the next show.
        btnRealName.SetActive(QWData.DataModule<QWData.DataSwitch>.Instance.SwitchFlag(SwitchDefine.REAL_NAME));
    }

    protected override void onShow()
    {
        base.onShow();
        if (data != null)
        {
            // data must box a SelectedAccountToggleType or its underlying int, or the cast throws.
            // Because data is cleared, a later show without new data keeps the last selection.
            _defaultSelectedType = (SelectedAccountToggleType)data;
            data = null;
        }

        SwitchSelectedType();
    }

    private void OnToggleValueChanged(bool value)
    {
        // The toggles are checked in the order user info, real name, setting, and the first one
        // that is on wins. If none is on, the previous value is kept.
        if (_toggleUserInfo.isOn)
        {
            _defaultSelectedType = SelectedAccountToggleType.UserInfo;
        }
        else if (_toggleRealName.isOn)
        {
            _defaultSelectedType = SelectedAccountToggleType.RealName;
        }
        else if (_toggleSetting.isOn)
        {
            _defaultSelectedType = SelectedAccountToggleType.Setting;
        }
    }

    private void ReleaseWindow(int id, System.Object param)
    {
        this.Close();
    }

    private void SwitchSelectedType()
    {
        // Setting a toggle that is off to true raises onValueChanged, which writes the same type
        // back into _defaultSelectedType.
        SelectedAccountToggleType selectedType = _defaultSelectedType;
        switch (selectedType)
        {
            case SelectedAccountToggleType.UserInfo:
                {
                    _toggleUserInfo.isOn = true;
                    break;
                }
            case SelectedAccountToggleType.RealName:
                {
                    _toggleRealName.isOn = true;
                    break;
                }
            case SelectedAccountToggleType.Setting:
                {
                    _toggleSetting.isOn = true;
                    break;
                }
            // A value outside the three members, such as an out-of-range int passed as data,
            // leaves every toggle unchanged.
            default:
                break;
        }
    }
}
