/*
 * Lets the player turn an on-screen joystick on or off and pick the left or right side, keeping
 * the choice in _joyStickType until it is confirmed. Start copies the saved type from
 * SettingManager, and each control edits only that local copy and then calls RefreshUi. Confirm
 * writes the choice back through SetInputType, while Cancel closes the parent window without
 * saving.
 */
using QWLib;
using QWData;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JoyStickSettingPanel : MonoBehaviour
{
    private QWButton _btnCheckBox;
    private Slider _joyStickSlider;
    private GameObject _goTick;
    private QWButton _btnCancel;
    private QWButton _btnConfirm;
    private SettingWindow _parentWindow;
    
    private JoyStickType _joyStickType;
    
    private void Awake()
    {
        _joyStickSlider = transform.FindChild<Slider>("Slider");
        _btnCancel = transform.FindChild<QWButton>("BtnCancel");
        _btnConfirm = transform.FindChild<QWButton>("BtnConfirm");
        _btnCheckBox = transform.FindChild<QWButton>("CheckBox");

        _goTick = _btnCheckBox.transform.FindChild("Tick").gameObject;
        
        // The panel may sit two or three levels below the SettingWindow, so the grandparent is
        // tried first and the great-grandparent second.
        _parentWindow = transform.parent.parent.GetComponent<SettingWindow>();
        if (_parentWindow.IsNullOrDestroyed())
        {
            _parentWindow = transform.parent.parent.parent.GetComponent<SettingWindow>();
        }
        
        _joyStickSlider.onValueChanged.AddListener(OnSliderValueChange);
        _btnCheckBox.onClickFunc = OnCheckBoxClicked;
        _btnCancel.onClickFunc = OnBtnCancelClicked;
        _btnConfirm.onClickFunc = OnBtnConfirmClicked;
    }


    private void Start()
    {
        _joyStickType = SettingManager.Instance.GetCurInputType;
        RefreshUi();
    }

    private void RefreshUi()
    {
        Debug.Log("_joyStickType " + _joyStickType);
        if (_joyStickType == JoyStickType.None)
        {
            _joyStickSlider.gameObject.SetActive(false);
            _goTick.SetActive(false);
            return;
        }
        //左右手摇杆切换界面
        _joyStickSlider.gameObject.SetActive(true);
        _goTick.SetActive(true);
        if (_joyStickType == JoyStickType.Right)
        {
            // Setting value can fire OnSliderValueChange, which maps 1 back to Right and re-enters
            // here; the value no longer changes on that pass, so it settles.
            _joyStickSlider.value = 1;
            return;
        }
        _joyStickSlider.value = 0;
    }
    
    private void OnCheckBoxClicked()
    {
        // None goes to Left, and Left or Right goes to None, so turning the joystick back on
        // always starts on the left.
        _joyStickType = _joyStickType == JoyStickType.None ? JoyStickType.Left : JoyStickType.None;
        RefreshUi();
    }

    private void OnSliderValueChange(float value)
    {
        _joyStickType = value == 1 ? JoyStickType.Right : JoyStickType.Left;
        RefreshUi();
    }

    private void OnBtnCancelClicked()
    {
        _parentWindow.Close();
    }

    private void OnBtnConfirmClicked()
    {
        SettingManager.Instance.SetInputType(_joyStickType);
        _parentWindow.Close();
    }
}
