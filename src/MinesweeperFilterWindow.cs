/*
 * Lets the player pick one filter from a toggle group and, for the specified-range option, type a
 * lower and upper amount. On save, it stores the choice in the shared DataMinesweeper module,
 * raises FilterConfirm and closes. OnInitView finds the widgets and locks both inputs. onStart
 * then restores the toggles and input text from that module, and each FilterClick event locks or
 * unlocks the inputs. Save reads the filter type from the currently active toggle.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 扫雷过滤器页面
/// </summary>
public class MinesweeperFilterWindow : WindowBase
{
    //过滤器选项
    private ToggleGroup _toggleGroup;

    //保存按钮
    private QWButton _btnSave;

    //红包金额区间，输入前一个数
    private InputField _rangeNumber1;

    //红包金额区间，输入后一个数
    private InputField _rangeNumber2;

    /// <summary>
    /// 区间开始，保存按钮按下的时候检测判断
    /// </summary>
    private uint _range1;

    /// <summary>
    /// End of the range; like _range1 it is filled by TryParse when save is pressed.
    /// </summary>
    private uint _range2;

    /// <summary>
    /// Last type received through FilterClick; it only decides whether the range inputs accept
    /// typing.
    /// </summary>
    private FilterType _curFilterType;

    protected override void OnInitView()
    {
        base.OnInitView();

        // Widgets are looked up by child path, so renaming them in the prefab breaks these
        // lookups.
        _toggleGroup = _window.FindChild<ToggleGroup>("ToggleGroup");
        _btnSave = _window.FindChild<QWButton>("btnSave");
        _rangeNumber1 = _window.FindChild<InputField>("RangeNumber1");
        _rangeNumber2 = _window.FindChild<InputField>("RangeNumber2");
        // Inputs start locked; onStart unlocks them when the stored filter is SpecifiedRange.
        _rangeNumber1.interactable = false;
        _rangeNumber2.interactable = false;
    }

    //返回过滤器状态
    private FilterType getFilterTypeOfActiveToggle()
    {
        // Returns on the first toggle that is on; with no toggle on, the loop body never runs and
        // Unknow is returned.
        foreach (var toggle in _toggleGroup.ActiveToggles())
        {
            //获得选项
            return toggle.GetComponent<MinesweeperFilterItem>()._type;
        }

        return FilterType.Unknow;
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        _btnSave.onClickFunc = OnBtnSaveClick;
        Register(Event_Minesweeper.FilterClick, OnFilterClick);
    }

    private void OnFilterClick(int nEvent, object param)
    {
        // The event parameter must be a FilterType, or this cast throws.
        _curFilterType = (FilterType) param;
        if (_curFilterType == FilterType.SpecifiedRange)
        {
            _rangeNumber1.interactable = true;
            _rangeNumber2.interactable = true;
        }
        else
        {
            _rangeNumber1.interactable = false;
            _rangeNumber2.interactable = false;
        }
    }

    private void OnBtnSaveClick()
    {
        // Stored before validation, so a rejected range still leaves SpecifiedRange saved while
        // MinimumValue and MaxValue keep their old values.
        DataModule<DataMinesweeper>.Instance.CurFilterType = getFilterTypeOfActiveToggle();
        if (DataModule<DataMinesweeper>.Instance.CurFilterType == FilterType.SpecifiedRange)
        {
            if (_rangeNumber1.text.IsNullOrEmpty())
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560008));
                return;
            }

            if (_rangeNumber2.text.IsNullOrEmpty())
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560008));
                return;
            }

            // Text that is not a valid unsigned number (non-digits, a minus sign or values above
            // uint.MaxValue) gets the same notice as empty text.
            if (!uint.TryParse(_rangeNumber1.text, out _range1) || !uint.TryParse(_rangeNumber2.text, out _range2))
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560008));
                return;
            }
            // An upper bound of 0 is refused on its own, which also refuses the range 0 to 0.
            if (_range2 == 0)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560009));
                return;
            }

            // For example, 50 and 20 is refused, while equal bounds such as 20 and 20 pass.
            if (_range1 > _range2)
            {
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10560007));
                return;
            }

            DataModule<DataMinesweeper>.Instance.MinimumValue = _range1;
            DataModule<DataMinesweeper>.Instance.MaxValue = _range2;
        }

        // Reached only for non-range filters or a range that passed every check; it carries no
        // parameter.
        EventSystem.SendEvent(Event_Minesweeper.FilterConfirm,null);
        onClose();
    }

    protected override void onStart()
    {
        base.onStart();
        IninToggle();
    }

    //初始化Toggle状态
    private void IninToggle()
    {
        var toggles = _toggleGroup.GetComponentsInChildren<Toggle>();
        for (int i = 0; i < toggles.Length; i++)
        {
            if (DataModule<DataMinesweeper>.Instance.CurFilterType == 
                toggles[i].GetComponent<MinesweeperFilterItem>()._type)
            {
                toggles[i].isOn = true;
            }
            else
            {
                toggles[i].isOn = false;
            }
        }

        // There is no else branch, so the inputs keep the locked state set in OnInitView.
        if (DataModule<DataMinesweeper>.Instance.CurFilterType == FilterType.SpecifiedRange)
        {
            _rangeNumber1.interactable = true;
            _rangeNumber2.interactable = true;
        }

        // Both fields show the stored bounds even when another filter is active.
        _rangeNumber1.text = DataModule<DataMinesweeper>.Instance.MinimumValue + "";
        _rangeNumber2.text = DataModule<DataMinesweeper>.Instance.MaxValue + "";
    }
}
