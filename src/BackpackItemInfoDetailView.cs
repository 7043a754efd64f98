/*
 * Shows details for the backpack item picked in the table. A cell's selection event delivers its
 * model, and the icon, name and count are filled at once. The description and the Sell, Use and
 * Buy buttons wait for the item's detail model, which is fetched through
 * GetBackpackItemInfoDetailModel with OnRecvItemInfoDetail as the callback when it is absent. A
 * null selection resets the panel to empty. Sell and Buy both open the trading subwindow and
 * differ only by isSell, while Use jumps through the detail model's funcPtr. Count notifications
 * for the selected item refresh the count and the button states.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class BackpackItemInfoDetailView : QWMonoBehaviour
{
    private Image _itemIcon;

    private QWText _itemName;

    private QWText _itemNumber;

    private QWText _itemDesc;

    private QWText _itemTime;

    private QWButton _btnSell;

    private QWButton _btnUse;

    private QWButton _btnBuy;

    /// <summary>
    /// InitDefData does not clear this field, so after a null selection it still holds the previous
    /// model.
    /// </summary>
    private BackpackItemCellModel _selBackpackItemCellModel;

    protected override void OnInitView()
    {
        base.OnInitView();
        _itemIcon = _transform.FindChild<Image>("BackpackItem/ItemIcon", false);
        _itemName = _transform.FindChild<QWText>("Name", false);
        _itemNumber = _transform.FindChild<QWText>("Number/Num", false);
        _itemDesc = _transform.FindChild<QWText>("Describe", false);
        _itemTime = _transform.FindChild<QWText>("Time", false);
        _btnSell = _transform.FindChild<QWButton>("ButtonGroup/btnSell", false);
        _btnUse = _transform.FindChild<QWButton>("ButtonGroup/btnUse", false);
        _btnBuy = _transform.FindChild<QWButton>("ButtonGroup/btnBuy", false);
        // This runs after the lookups because it writes to the widgets found above.
        InitDefData();
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Backpack.OnSelBackpackItemCellChange, OnSelBackpackItemCellChange);
        Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
        _btnSell.onClickFunc = OnBtnSellClick;
        _btnUse.onClickFunc = OnBtnUseClick;
        _btnBuy.onClickFunc = OnBtnBuyClick;
    }

    private void InitDefData()
    {
        _itemName.text = string.Empty;
        _itemDesc.text = string.Empty;
        _itemNumber.text = string.Empty;
        _itemTime.text = string.Empty;
        _itemTime.gameObject.SetActive(false);
        _itemIcon.gameObject.SetActive(false);
        _btnSell.gameObject.SetActive(false);
        _btnUse.gameObject.SetActive(false);
    }

    /// <summary>
    /// The parameter is the cell model sent by BackpackItemCell.OnToggChange, or null to reset the
    /// panel.
    /// </summary>
    private void OnSelBackpackItemCellChange(int id, object param)
    {
        if (Extension.IsNullOrDestroyed(param))
        {
            InitDefData();
            return;
        }
        _selBackpackItemCellModel = (BackpackItemCellModel)param;
        BackpackItemInfoModel backpackItemInfoModel = _selBackpackItemCellModel.backpackInfoModel;
        ImageEx.setPic(_itemIcon, "Atlas/Shop/Shop", backpackItemInfoModel.itemIcon);
        _itemIcon.gameObject.SetActive(true);
        _itemName.text = backpackItemInfoModel.itemName;
        _itemNumber.text = "" + backpackItemInfoModel.itemNum;
        // When the detail model is missing, the method returns before InitData. The description
        // and buttons keep whatever they showed before until the callback fills them.
        if (Extension.IsNullOrDestroyed(backpackItemInfoModel.itemInfoDetailModel))
        {
            backpackItemInfoModel.GetBackpackItemInfoDetailModel(OnRecvItemInfoDetail);
            return;
        }
        InitData();
    }

    private void InitData()
    {
        BackpackItemInfoModel backpackInfoModel = _selBackpackItemCellModel.backpackInfoModel;
        _itemDesc.text = backpackInfoModel.itemInfoDetailModel.desc;
        // Sell appears only for sellable items with a nonzero count, so an item with a count of 0
        // keeps Sell hidden even when it can be sold.
        _btnSell.gameObject.SetActive(backpackInfoModel.itemInfoDetailModel.canSellInBackpack && backpackInfoModel.itemNum != 0);
        // Only Prop and Equip set the Use button. Any other item type leaves it as the previous
        // selection left it.
        if (backpackInfoModel.itemType == BackpackItemType.Prop)
        {
            _btnUse.gameObject.SetActive(backpackInfoModel.itemInfoDetailModel.canUseInBackpack && backpackInfoModel.itemNum != 0);
        }
        else if (backpackInfoModel.itemType == BackpackItemType.Equip)
        {
            _btnUse.gameObject.SetActive(false);
        }
        _btnBuy.gameObject.SetActive(backpackInfoModel.itemInfoDetailModel.canBuyInBackpack);
    }

    private void OnBtnSellClick()
    {
        BackpackItemTradingModel backpackItemTradingModel = new BackpackItemTradingModel();
        backpackItemTradingModel.backpackInfoModel = _selBackpackItemCellModel.backpackInfoModel;
        // The same window type serves buying and selling, and this flag picks the mode.
        backpackItemTradingModel.isSell = true;
        WindowManager.AddSubWindow<BackpackItemTradingWindow>(true, true, backpackItemTradingModel);
    }

    private void OnBtnUseClick()
    {
        if (Extension.IsNullOrDestroyed(_selBackpackItemCellModel))
        {
            return;
        }
        if (Extension.IsNullOrDestroyed(_selBackpackItemCellModel.backpackInfoModel))
        {
            return;
        }
        if (Extension.IsNullOrDestroyed(_selBackpackItemCellModel.backpackInfoModel.itemInfoDetailModel))
        {
            return;
        }
        // All three null checks must pass, because funcPtr lives on the detail model, which may
        // still be loading.
        FuncJumpManager.Instance.FuncJump(_selBackpackItemCellModel.backpackInfoModel.itemInfoDetailModel.funcPtr);
    }

    private void OnBtnBuyClick()
    {
        BackpackItemTradingModel backpackItemTradingModel = new BackpackItemTradingModel();
        backpackItemTradingModel.backpackInfoModel = _selBackpackItemCellModel.backpackInfoModel;
        backpackItemTradingModel.isSell = false;
        WindowManager.AddSubWindow<BackpackItemTradingWindow>(true, true, backpackItemTradingModel);
    }

    private void OnBackpackItemNumChangeNotify(int id, object param)
    {
        if (Extension.IsNullOrDestroyed(_selBackpackItemCellModel))
        {
            return;
        }
        // As in the cell, the parameter must be a boxed uint item id.
        if ((uint)param != _selBackpackItemCellModel.backpackInfoModel.itemId)
        {
            return;
        }
        _itemNumber.text = "" + _selBackpackItemCellModel.backpackInfoModel.itemNum;
        // Without a detail model only the count can change, and button visibility is updated once
        // details arrive.
        if (Extension.IsNullOrDestroyed(_selBackpackItemCellModel.backpackInfoModel.itemInfoDetailModel))
        {
            return;
        }
        InitData();
    }

    /// <summary>
    /// The callback ignores its argument and reads the detail model from the current selection. If
    /// the selection changed meanwhile, it fills in the newer item.
    /// </summary>
    private void OnRecvItemInfoDetail(BackpackItemInfoDetailModel detailModel)
    {
        if (Extension.IsNullOrDestroyed(_selBackpackItemCellModel.backpackInfoModel.itemInfoDetailModel))
        {
            return;
        }
        InitData();
    }
}
