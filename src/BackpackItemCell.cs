/*
 * Displays one backpack item as a selectable table cell with an icon, a count label and a toggle.
 * The owning table calls init to hand over a BackpackItemCellModel and show to copy its state onto
 * the widgets. Switching the toggle on broadcasts the selection event carrying the model, and
 * every toggle change is written back to the model's isSelected. A shared item-count notification
 * refreshes the count for the matching item, or raises the list-received event with null once a
 * hidden item reaches zero.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BackpackItemCell : UITableItemBase
{
    private Image _itemIcon;

    private QWText _itemNum;

    private Toggle _togg;

    private BackpackItemCellModel _cellModel;

    private Color _default;

    private Color _trans;

    protected override void onAwake()
    {
        base.onAwake();
        _itemIcon = _transform.FindChild<Image>("ItemIcon", false);
        // The icon's colour at awake is kept so that SetColorTrans can restore it after greying.
        _default = _itemIcon.color;
        _trans = Color.gray;
        _itemNum = _transform.FindChild<QWText>("ItemNum", false);
        _togg = _transform.GetComponent<Toggle>();
        _togg.onValueChanged.AddListener(OnToggChange);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
    }

    private void OnToggChange(bool isOn)
    {
        if (isOn)
        {
            EventSystem.SendEvent(Event_Backpack.OnSelBackpackItemCellChange, _cellModel);
        }
        // Both on and off are stored, so a later show puts the toggle back into the same state.
        _cellModel.isSelected = isOn;
    }

    public override void Clear()
    {
        _cellModel = null;
    }

    public override void init(object data)
    {
        _cellModel = (BackpackItemCellModel)data;
    }

    public override void show()
    {
        _togg.group = _cellModel.toggleGroup;
        // Unity's Toggle raises onValueChanged when isOn actually changes, so showing a selected
        // model can trigger OnToggChange and the selection event.
        _togg.isOn = _cellModel.isSelected;
        SetItemNumTxt(_cellModel.backpackInfoModel.itemNum);
        _itemIcon.setPic("Atlas/Shop/Shop", _cellModel.backpackInfoModel.itemIcon);
    }

    private void SetItemNumTxt(uint num)
    {
        // For example, 0 greys the icon and shows no text, 1 shows no text with the normal colour,
        // and 5 shows "5".
        SetColorTrans(num == 0);
        if (num > 1)
        {
            _itemNum.text = num.ToString();
        }
        else
        {
            _itemNum.text = string.Empty;
        }
    }

    private void OnBackpackItemNumChangeNotify(int id, object param)
    {
        if (Extension.IsNullOrDestroyed(_cellModel))
        {
            return;
        }
        // The notification parameter is unboxed as uint, so the sender must box a uint item id.
        if ((uint)param != _cellModel.backpackInfoModel.itemId)
        {
            return;
        }
        if (!_cellModel.backpackInfoModel.dispaly && _cellModel.backpackInfoModel.itemNum == 0)
        {
            EventSystem.SendEvent(Event_Backpack.OnRecvBackpackItemInfoList, null);
        }
        else
        {
            SetItemNumTxt(_cellModel.backpackInfoModel.itemNum);
        }
    }

    private void SetColorTrans(bool bTrans)
    {
        _itemIcon.color = ((!bTrans) ? _default : _trans);
    }
}
