/*
 * A panel for building a drift-bottle gift from one backpack item: the user picks the item, sets a
 * give count in multiples of a minimum pack size, enters a 4-character password, and opens a
 * confirmation window. OnInitView binds the child widgets and handlers, and onStart loads the item
 * data and requests its details. The op callback then supplies the pack size. Every count change
 * ends in SetNumTxt, which updates the count field and the value field together. The visible item
 * icon acts as the "item selected" flag that Add, Max and Confirm check, and a reset follows
 * closing the list or a make response of 0.
 */
using QWData;
using QWLib;

public class DriftBottleMakePanel : QWMonoBehaviour
{
    QWText _txtTipsNum = null;
    QWText _txtTorpedoNum = null;
    QWButton _btnSub = null;
    UnityEngine.UI.InputField _inputGiveNum = null;
    QWButton _btnAdd = null;
    QWButton _btnMax = null;
    QWButton _btnReset = null;
    UnityEngine.UI.InputField _inputPwd = null;
    QWText _txtValue = null;
    QWText _txtTips = null;
    QWButton _btnConfirm = null;
    QWButton _btnHelp = null;
    UnityEngine.GameObject _goSelectList = null;
    QWButton _btnTropedo = null;
    QWButton _btnAddItem = null;
    QWButton _btnIcon = null;

    /// <summary>
    /// Item record loaded in onStart; its itemNum is the available stock and its detail model
    /// supplies the price and pack size.
    /// </summary>
    BackpackItemInfoModel _torpedoData = null;
    /// <summary>
    /// Count to give, in items; the handlers keep it at zero or a multiple of _minGiveCount.
    /// </summary>
    uint _curNum = 0;
    /// <summary>
    /// Pack size from the item details; it stays 0 until op runs.
    /// </summary>
    uint _minGiveCount = 0;

    protected override void OnInitView()
    {
        base.OnInitView();

        _txtTipsNum = UITools.findChild<QWText>(_transform, "Tips", false);
        _txtTorpedoNum = UITools.findChild<QWText>(_transform, "SelTorpedoInfo/Count", false);
        _btnSub = UITools.findChild<QWButton>(_transform, "GiveNum/Sub", false);
        _inputGiveNum = UITools.findChild<UnityEngine.UI.InputField>(_transform, "GiveNum/Num", false);
        _btnAdd = UITools.findChild<QWButton>(_transform, "GiveNum/Add", false);
        _btnMax = UITools.findChild<QWButton>(_transform, "GiveNum/Max", false);
        _btnReset = UITools.findChild<QWButton>(_transform, "BtnReset", false);
        _inputPwd = UITools.findChild<UnityEngine.UI.InputField>(_transform, "GivePassword", false);
        _txtValue = UITools.findChild<QWText>(_transform, "Value/Value", false);
        _txtTips = UITools.findChild<QWText>(_transform, "GiveExplain", false);
        _btnConfirm = UITools.findChild<QWButton>(_transform, "BtnDetermine", false);
        _btnHelp = UITools.findChild<QWButton>(_transform, "BtnHelp", false);

        _goSelectList = _transform.FindChildObj("MorePropsList", false);
        _btnTropedo = _transform.FindChild<QWButton>("MorePropsList/Torpedo1", false);
        _btnAddItem = _transform.FindChild<QWButton>("SelTorpedoInfo/BtnMoreProps", false);
        _btnIcon = _transform.FindChild<QWButton>("SelTorpedoInfo/Icon", false);

        _btnSub.onClickFunc = OnClickSub;
        _inputGiveNum.onEndEdit.AddListener(EndEditGiveNum);
        _btnAdd.onClickFunc = OnClickAdd;
        _btnMax.onClickFunc = OnClickMax;
        _btnReset.onClickFunc = OnClickReset;
        _btnConfirm.onClickFunc = OnClickConfirm;
        _btnHelp.onClickFunc = OnClickHelp;

        _btnTropedo.onClickFunc = OnClickTroPedo;
        _btnAddItem.onClickFunc = OnClickAddItem;
        _btnIcon.onClickFunc = OnClickAddItem;

        // Starts with the item list and count hidden, so nothing counts as selected until
        // OnClickTroPedo shows the icon.
        _goSelectList.SetActive(false);
        _txtTips.gameObject.SetActive(false);
        _txtTorpedoNum.gameObject.SetActive(false);
    }

    void OnClickAddItem()
    {
        // Toggles the item list; activeInHierarchy is read again after SetActive, so the reset
        // only runs when the list has just been closed.
        bool active = _goSelectList.activeInHierarchy;
        _goSelectList.SetActive(!active);

        if (!_goSelectList.activeInHierarchy)
        {
            OnClickReset();
        }
    }

    /// <summary>
    /// 选择船只
    /// </summary>
    void OnClickTroPedo()
    {
        // Selecting the item shows its stock and icon and hides the add button; later handlers
        // treat the icon's visibility as the selection state.
        _txtTorpedoNum.text = _torpedoData.itemNum.ToString();
        _txtTorpedoNum.gameObject.SetActive(true);
        _btnIcon.gameObject.SetActive(true);
        _btnAddItem.gameObject.SetActive(false);
        _goSelectList.SetActive(false);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
        Register(Event_DriftBottle.MAKE_RESPONSE, MakeBottleCB);
    }
    void MakeBottleCB(int nEvent, object param)
    {
        // The response parameter is an int result code; only 0 clears the form, and other codes
        // leave the entered values in place.
        int result = (int)param;
        if (result == 0)
        {//投放成功
            OnClickReset();
        }
    }

    void OnBackpackItemNumChangeNotify(int nEvent, object param)
    {
        // Refreshes only the displayed stock; _curNum is not re-clamped if the stock drops below
        // it.
        _txtTorpedoNum.text = _torpedoData.itemNum.ToString();
    }

    protected override void onStart()
    {
        base.onStart();
        // Fetches the item by a fixed id, as the inline comment notes.
        _torpedoData = DataModule<DataBackpack>.Instance.GetBackpackItemInfoModelByItemId(4000002);//鱼雷
        // Asks for the detail model asynchronously; op runs when it arrives and sets the pack
        // size.
        _torpedoData.GetBackpackItemInfoDetailModel(op);
    }

    void EndEditGiveNum(string arg0)//背包是否够数量
    {
        // A negative entry is refused with a toast before parsing, since uint.TryParse would
        // simply fail on it.
        if (_inputGiveNum.text.StartsWith("-"))
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280042));
            _curNum = 0;
            SetNumTxt(_curNum);
            return;
        }
        // A leading "-" was rejected above; empty or non-numeric text resets the count to zero.
        if (!uint.TryParse(_inputGiveNum.text, out _curNum))
        {
            _curNum = 0;
            SetNumTxt(_curNum);
            return;
        }
        // Caps the count at the current stock before rounding down to a pack multiple.
        if (_curNum > _torpedoData.itemNum)
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280043));
            _curNum = _torpedoData.itemNum;
        }

        //余数>0,提示赠送数量需为鱼雷包数量整倍数
        uint remainder = _curNum % _minGiveCount;
        // Worked example: with itemNum 23 and _minGiveCount 5, typing 30 is capped to 23, then
        // remainder 3 gives 20 and a toast showing 5; typing 15 gives remainder 0 and is kept.
        if (remainder == 0)
        {
            SetNumTxt(_curNum);
            return;
        }
        else
        {
            _curNum -= remainder;
            SetNumTxt(_curNum);
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(string.Format(LanguageManager.getValueEx(10280044), _minGiveCount));
        }
    }

    /// <summary>
    /// 帮助
    /// </summary>
    void OnClickHelp()
    {
        WindowManager.AddSubWindow<PointExplainWindow>(true, true, 2);
    }

    /// <summary>
    /// 确定
    /// </summary>
    void OnClickConfirm()
    {
        // Checks run in order (item selected, nonzero count, non-empty password, length 4), and
        // the first failure shows its toast and stops.
        if (!_btnIcon.gameObject.activeInHierarchy)
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280057));
            return;
        }

        if (_curNum == 0)//起码放一颗鱼雷吧
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280058));
            return;
        }

        if (Extension.IsNullOrEmpty(_inputPwd.text))//为空
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10010011));
            return;
        }

        if (_inputPwd.text.Length != 4)
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280045));//密码为4位数
            return;
        }

        // The value text already holds count × buyPrice from SetNumTxt and is passed on as shown.
        ConfirmDataModel sendData = new ConfirmDataModel();
        sendData.Value = _txtValue.text;
        sendData.TropedoNum = _curNum;
        sendData.Pwd = _inputPwd.text;

        WindowManager.AddSubWindow<DriftBottleMakeConfirmWindow>(true, true, sendData);
    }

    /// <summary>
    /// 重置
    /// </summary>
    void OnClickReset()
    {
        // Clears the count and password and zeroes both displayed fields; the item selection and
        // icon stay as they are.
        _curNum = 0;
        _inputPwd.text = string.Empty;
        _txtValue.text = "0";
        _inputGiveNum.text = "0";
    }

    /// <summary>
    /// 最大值
    /// </summary>
    void OnClickMax()
    {
        if (_btnIcon.gameObject.activeInHierarchy)
        {
            // Skips the update when the field already shows the maximum.
            if (_inputGiveNum.text == GetMaxTropedoNum().ToString())
            {
                return;
            }
            _curNum = GetMaxTropedoNum();
            SetNumTxt(_curNum);
        }
        else
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280057));//"暂不支持赠送鱼雷包以外的道具"
        }
    }

    void SetNumTxt(uint num)
    {
        _inputGiveNum.text = num.ToString();
        // Value shown is count × buyPrice; for example, 20 items at a price of 3 shows 60.
        _txtValue.text = (num * _torpedoData.itemInfoDetailModel.buyPrice).ToString();
    }

    /// <summary>
    /// 获取可赠送鱼雷数量
    /// </summary>
    /// <returns></returns>
    private uint GetMaxTropedoNum()
    {
        // Largest pack multiple within stock: 23 items with a pack size of 5 gives 23 − 3 = 20.
        uint remainder = _torpedoData.itemNum % _minGiveCount;
        uint maxNum = _torpedoData.itemNum - remainder;
        return maxNum;
    }

    void OnClickAdd()
    {
        if (_btnIcon.gameObject.activeInHierarchy)
        {
            // Steps up by one pack until the count equals the maximum from GetMaxTropedoNum.
            if (_curNum != GetMaxTropedoNum())
            {
                _curNum += _minGiveCount;
                SetNumTxt(_curNum);
            }
        }
        else
        {
            ManagerBase<TipsManager, ITipsManager>.Instance.CreateToast(LanguageManager.getValueEx(10280057));//"暂不支持赠送鱼雷包以外的道具"
            return;
        }
    }

    void OnClickSub()
    {
        if (_curNum == 0) return;
        // Steps down by one pack; a count of 0 returns early above.
        _curNum -= _minGiveCount;
        SetNumTxt(_curNum);
    }

    void op(BackpackItemInfoDetailModel detail)
    {
        // Reads the pack size from the item's own detail model rather than the callback argument,
        // then shows it in the tips text.
        _minGiveCount = _torpedoData.itemInfoDetailModel.giveMinCount;
        _txtTipsNum.text = _minGiveCount.ToString();
    }
}
