/*
 * Lets the player pick a torpedo from the backpack and sell some quantity of it. onStart fills the
 * TorpedoListPanel and selects the first item, and cell toggles come back through
 * NotifyToggleSelectedChange. Each selection path loads the item's detail model first, because
 * SetSelPropsInfo reads its sell price. The sub, add and max buttons and the input field all go
 * through SetSellCount, which clamps the quantity and refreshes the payout. The sell button sends
 * the request, and backpack events registered while the panel is enabled report the result and
 * stock changes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using QWData;

public class TorpedoSellPanel : QWMonoBehaviour
{
    private TorpedoListPanel _torpedoListPanel;
    private Text _txtSelTorpedoName;
    private Text _txtSelTorpedoCount;
    private Text _txtSelTorpedoPrice;
    private Image _imgSelTorpedoIcon;
    private InputField _inputSellNum;
    private QWButton _btnSub;
    private QWButton _btnAdd;
    private QWButton _btnMax;
    private Text _txtGetMoney;
    private QWButton _btnSell;

    private BackpackItemInfoModel _selTorpedoInfo;
    private uint _selSellTorpedoCount;

    protected override void OnInitView()
    {
        base.OnInitView();

        _torpedoListPanel = UITools.findChild<TorpedoListPanel>(_transform, "TorpedoList");
        // Assigned before onStart calls SetTorpedoList, which copies this callback into each cell.
        _torpedoListPanel.OnToggleSelectedChange = NotifyToggleSelectedChange;
        _txtSelTorpedoName = UITools.findChild<Text>(_transform, "SellInfo/SelTorpedoInfo/Name");
        _imgSelTorpedoIcon = UITools.findChild<Image>(_transform, "SellInfo/SelTorpedoInfo/Icon");
        _txtSelTorpedoCount = UITools.findChild<Text>(_transform, "SellInfo/SelTorpedoInfo/Count");
        _txtSelTorpedoPrice = UITools.findChild<Text>(_transform, "SellInfo/SelTorpedoInfo/SellPrice");
        _inputSellNum = UITools.findChild<InputField>(_transform, "SellInfo/SellNum/Num");
        _inputSellNum.onEndEdit.AddListener(new UnityEngine.Events.UnityAction<string>(OnInputSubmit));
        _btnSub = UITools.findChild<QWButton>(_transform, "SellInfo/SellNum/Sub");
        _btnSub.onClickFunc = OnBtnSubClick;
        _btnAdd = UITools.findChild<QWButton>(_transform, "SellInfo/SellNum/Add");
        _btnAdd.onClickFunc = OnBtnAddClick;
        _btnMax = UITools.findChild<QWButton>(_transform, "SellInfo/SellNum/Max");
        _btnMax.onClickFunc = OnBtnMaxClick;
        _txtGetMoney = UITools.findChild<Text>(_transform, "SellInfo/GetMoney/Money");
        _btnSell = UITools.findChild<QWButton>(_transform, "SellInfo/BtnSell");
        _btnSell.onClickFunc = OnBtnSellClick;
    }

    protected override void onStart()
    {
        base.onStart();

        var lst = DataModule<DataProps>.Instance.TorpedoList;
        _torpedoListPanel.SetTorpedoList(lst);

        if (lst.Count > 0)
        {
            var propsInfo = lst[0];
            // The sell price lives on the detail model. If that model isn't loaded yet, it is
            // fetched and the selection is applied in the callback.
            if (propsInfo.itemInfoDetailModel.IsNullOrDestroyed() == true)
            {
                propsInfo.GetBackpackItemInfoDetailModel(o => SetSelPropsInfo(propsInfo));
            }
            else
            {
                SetSelPropsInfo(propsInfo);
            }
        }
    }

    private void OnEnable()
    {
        // Re-applies the current selection so the quantity resets to 0 each time the panel is
        // shown again. With no selection yet, SetSelPropsInfo returns without change.
        SetSelPropsInfo(_selTorpedoInfo);
        Register(Event_Backpack.OnRecvSellBackpackItemResponse, OnRecvSellBackpackItemResponse);
        Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
    }

    private void OnDisable()
    {
        // Mirrors OnEnable so the handlers fire only while the panel is active.
        UnRegister(Event_Backpack.OnRecvSellBackpackItemResponse, OnRecvSellBackpackItemResponse);
        UnRegister(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
    }

    private void NotifyToggleSelectedChange(BackpackItemInfoModel propsInfo)
    {
        if (propsInfo.itemInfoDetailModel.IsNullOrDestroyed() == true)
        {
            propsInfo.GetBackpackItemInfoDetailModel(o => SetSelPropsInfo(propsInfo));
        }
        else
        {
            SetSelPropsInfo(propsInfo);
        }
    }

    private void OnInputSubmit(object o)
    {
        // Strips whitespace, leading minus signs and leading zeros before parsing. For example
        // "-007" becomes "7" and parses to 7, while "000" becomes empty, so TryParse fails and
        // leaves num at 0.
        var s = _inputSellNum.text.Trim();
        s = s.TrimStart(new char[] { '-' });
        s = s.TrimStart(new char[] { '0' });
        uint num;
        if (!uint.TryParse(s, out num))
        {
            _inputSellNum.text = "0";
        }
        else
        {
            if (num < 1)
            {
                _inputSellNum.text = "0";
            }
            else
            {
                _inputSellNum.text = num.ToString();
            }
        }

        // SetSellCount rewrites the input text with the clamped value, so the text set above is
        // only provisional.
        SetSellCount(num);
    }

    private void OnBtnSubClick()
    {
        uint num;
        // The count is unsigned, so subtracting from 0 would wrap to a huge value; this keeps it
        // at 0.
        if (_selSellTorpedoCount > 0)
        {
            num = _selSellTorpedoCount - 1;
        }
        else
        {
            num = 0;
        }

        SetSellCount(num);
        ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020025);
    }

    private void OnBtnAddClick()
    {
        // There is no upper check here because SetSellCount clamps to stock and to 50000.
        var num = _selSellTorpedoCount + 1;
        SetSellCount(num);
        ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020026);
    }

    private void OnBtnMaxClick()
    {
        if (_selTorpedoInfo == null)
        {
            return;
        }

        SetSellCount(_selTorpedoInfo.itemNum);
        ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020027);
    }

    private void OnBtnSellClick()
    {
        ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020028);

        // A non-zero count implies a selection exists. SetSellCount only stores a count when
        // _selTorpedoInfo is set, and SetSelPropsInfo never clears a selection.
        if (_selSellTorpedoCount == 0)
        {
            QWLib.ManagerBase<QWLib.TipsManager, QWLib.ITipsManager>.Instance.CreateToast(QWLib.LanguageManager.getValueEx(10180012));
            return;
        }

        MonoManagerBase<BackpackManager, IBackpackManager>.Instance.ReqSellBackpackItem(_selTorpedoInfo.itemId,
            _selSellTorpedoCount);
    }

    /// <summary>
    /// Stores the selection, fills the icon, name, stock and unit price, and resets the sell
    /// quantity to 0. A null argument is ignored, which keeps the previous selection. The detail
    /// model must already be loaded, and the callers arrange that.
    /// </summary>
    private void SetSelPropsInfo(BackpackItemInfoModel propsInfo)
    {
        if (propsInfo == null)
        {
            return;
        }

        _selTorpedoInfo = propsInfo;
        ImageEx.setPic(_imgSelTorpedoIcon, "Atlas/Shop/Shop", _selTorpedoInfo.itemIcon);
        _txtSelTorpedoName.text = _selTorpedoInfo.itemName;
        _txtSelTorpedoCount.text = _selTorpedoInfo.itemNum.ToString();
        _txtSelTorpedoPrice.text = string.Format(LanguageManager.getValueEx(2132),
            GlobalTool.formateMoney(_selTorpedoInfo.itemInfoDetailModel.sellPrice, GlobalTool.FormateMoneyType.TypeChinessForShort));
        SetSellCount(0);
    }

    private void SetSellCount(uint count)
    {
        if (_selTorpedoInfo == null)
        {
            return;
        }

        _selSellTorpedoCount = count;
        // Clamps to stock first, with a toast, then silently to 50000. For example, with 60000 in
        // stock, a request of 70000 becomes 60000 with a toast, then 50000.
        if (_selTorpedoInfo.itemNum < count)
        {
            _selSellTorpedoCount = _selTorpedoInfo.itemNum;
            QWLib.ManagerBase<QWLib.TipsManager, QWLib.ITipsManager>.Instance.CreateToast(QWLib.LanguageManager.getValueEx(10180011));
        }

        if (_selSellTorpedoCount > 50000)
        {
            _selSellTorpedoCount = 50000;
        }

        _inputSellNum.text = _selSellTorpedoCount.ToString();
        // The payout is the quantity times the unit sell price from the detail model.
        _txtGetMoney.text = GlobalTool.formateMoney(_selSellTorpedoCount * _selTorpedoInfo.itemInfoDetailModel.sellPrice, GlobalTool.FormateMoneyType.TypeWestern);
    }

    private void OnRecvSellBackpackItemResponse(int id, object param)
    {
        var result = (SellBackpackItemResultInfo)param;
        string strTips;
        // Result 0 means success and resets the quantity to 0. The stock label is not touched
        // here; OnBackpackItemNumChangeNotify updates it.
        if (result.result == 0)
        {
            QWLib.ManagerBase<QWLib.TipsManager, QWLib.ITipsManager>.Instance.CreateToast(QWLib.LanguageManager.getValueEx(10180082));
            SetSellCount(0);
        }
        else
        {
            // Any other result code is used as a localization key. If it has no text, a generic
            // message formatted with the code is shown instead.
            strTips = QWLib.LanguageManager.getValueEx(result.result);
            if (string.IsNullOrEmpty(strTips))
            {
                strTips = string.Format(QWLib.LanguageManager.getValueEx(10180013), result.result);
            }

            QWLib.ManagerBase<QWLib.TipsManager, QWLib.ITipsManager>.Instance.CreateToast(strTips);
        }
    }

    private void OnBackpackItemNumChangeNotify(int id, object param)
    {
        var itemId = (uint)param;
        // The event carries an item id, and only a change to the selected item refreshes its stock
        // label. The chosen sell quantity isn't re-clamped here.
        if (_selTorpedoInfo == null || itemId != _selTorpedoInfo.itemId)
        {
            return;
        }

        _txtSelTorpedoCount.text = _selTorpedoInfo.itemNum.ToString();
    }

}
