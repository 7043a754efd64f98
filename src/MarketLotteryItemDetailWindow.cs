/*
 * Shows the detail panel for one lottery-priced goods item and lets the player exchange it. Item
 * types 2 and 10 use a quantity picker; every other type exchanges exactly one. onShow fills the
 * view from the GoodsModel in _data and either uses the cached description or requests it, with
 * GoodsDescGottenNotify filling it in later. The add and subtract buttons, the slider and the
 * input field all pass the quantity through SetInputNum. An exchange click first runs
 * ExchangeCheck; ExchangeCheckNotify then sends the exchange or opens the personal information
 * window, and ExchangeGoodsNotify closes the window on success.
 */
using QWData;

/// <summary>
/// 兑奖商店
/// </summary>
public class MarketLotteryItemDetailWindow : WindowBase
{
    private QWText _txtGoodsName;
    private UnityEngine.UI.Image _imgGoodsIcon;
    private UnityEngine.UI.Image _imgGoodsIconAtlas;
    private QWText _txtGoodsPrice;
    private QWText _txtMyLottery;
    private UnityEngine.GameObject _goExchangeOne;
    private QWText _txtDescriptionOne;
    private QWButton _btnOneExchange;
    private UnityEngine.GameObject _goExchangeMultiple;
    private QWText _txtDescriptionMultiple;

    private QWButton _btnSub;
    private QWButton _btnAdd;
    private UnityEngine.UI.InputField _inputNum;
    private QWButton _btnMultipleExchange;
    private UnityEngine.UI.Slider _slider;

    private QWText _txtNeedScore;
    private QWButton _btnHelp;

    private QWText _txtRealCoin;

    /// <summary>
    /// Parsed from goodsModel.price in SetGoodsDetail; left at 0 when the text is not a valid
    /// unsigned number.
    /// </summary>
    private uint _price;
    /// <summary>
    /// How many units the user's lottery balance can afford; computed only for item types 2 and 10,
    /// otherwise 0.
    /// </summary>
    private uint _maxValue;
    /// <summary>
    /// Current quantity, written only by SetInputNum, so it always matches the input text and
    /// slider value.
    /// </summary>
    private uint _buyCount;
    /// <summary>
    /// Number pulled out of the description's digits by GetGoodsValue; SetInputNum searches the
    /// template for it and replaces it with the scaled amount.
    /// </summary>
    private uint _oneGoodsValue;

    /// <summary>
    /// Unmodified description template for the quantity panel; SetInputNum always builds the
    /// displayed text from this copy, never from the text already shown.
    /// </summary>
    private string _description;

    /// <summary>
    /// Assigned in SetGoodsDetail; the event handlers and click handlers all read it, so it must be
    /// set before any of them run.
    /// </summary>
    QWData.GoodsModel _goodsModel;
    QWData.GoodExchangeResult goodExchangeResult;

    public MarketLotteryItemDetailWindow() : base() { }

    /// <summary>
    /// Finds the panel elements shared by every item type; controls specific to one exchange mode
    /// are looked up on demand in InitOneExchangeView or InitMultipleExchangeView. The help button
    /// starts hidden until onShow checks the shop quota.
    /// </summary>
    protected override void OnInitView()
    {
        base.OnInitView();
        _txtGoodsName = _window.Find("GoodsInfo/GoodsName").GetComponent<QWText>();
        _imgGoodsIcon = _window.Find("GoodsInfo/GoodsIcon").GetComponent<UnityEngine.UI.Image>();
        _imgGoodsIconAtlas = _window.Find("GoodsInfo/GoodsIconAtlas").GetComponent<UnityEngine.UI.Image>();
        _txtGoodsPrice = _window.Find("GoodsInfo/Money/GoodsPrice/Text").GetComponent<QWText>();
        _txtMyLottery = _window.Find("MyLottery/Text").GetComponent<QWText>();
        _txtRealCoin = _window.FindChild<QWText>("GoodsInfo/UnitPrice");
        _goExchangeOne = _window.Find("ExchangeOne").gameObject;
        _goExchangeMultiple = _window.Find("ExchangeMultiple").gameObject;
        _txtNeedScore = _window.Find("Score/Need/Text").GetComponent<QWText>();
        _btnHelp = _window.Find("Score/BtnHelp").GetComponent<QWButton>();
        _btnHelp.onClickFunc = OnBtnHelpClick;
        _btnHelp.gameObject.SetActive(false);
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_UI.recvGoodsDescGottenNotify, GoodsDescGottenNotify);
        Register(Event_UI.recvExchangeCheckNotify, ExchangeCheckNotify);
        Register(Event_UI.recvExchangeGoodsNotify, ExchangeGoodsNotify);
    }

    /// <summary>
    /// Applies an asynchronously fetched description, ignoring failed replies and replies for a
    /// different item. It also stores the description and score on the model, so the next onShow
    /// uses the cached description and SetScore uses the new score.
    /// </summary>
    private void GoodsDescGottenNotify(int id, object param)
    {
        if (Extension.IsNullOrDestroyed(_goodsModel))
            return;

        var req = (GoodsDescriptionResult)param;
        if (req.HttpResult != QWLib.HttpResult.Succ)
            return;

        uint itemId = req.GoodsId;

        // itemId is a string, so GoodsId is compared as text: 1005 matches "1005" but not "01005".
        if (!itemId.ToString().Equals(_goodsModel.itemId))
            return;

        _goodsModel.description = req.GoodsDescription;
        _goodsModel.score = req.GoodsScore;

        SetGoodsDescription(req.GoodsDescription);
    }

    protected override void onShow()
    {
        base.onShow();

        if (_data == null)
            return;

        var data = _data as GoodsModel;
        SetGoodsDetail(data);

        // Only an empty description triggers a request; the reply arrives later through
        // GoodsDescGottenNotify.
        if (Extension.IsNullOrEmpty(data.description))
        {
            QWLib.MonoManagerBase<QWLib.MysteryShopManager, QWLib.IMysteryShopManager>.Instance.ReqGoodsDescription(data.itemId);
        }
        else
        {
            SetGoodsDescription(data.description);
        }

        // The help button stays hidden only when both quota values are -1.
        if (QWData.DataModule<DataMysteryShop>.Instance.ShopQuota.OwnQuota == -1
            && QWData.DataModule<DataMysteryShop>.Instance.ShopQuota.TotalQuota == -1)
        {
            _btnHelp.gameObject.SetActive(false);
        }
        else
        {
            _btnHelp.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Item types 2 and 10 get the quantity panel and the rest get the single panel. Only the
    /// active panel's controls are resolved, which is why SetGoodsDetail and SetGoodsDescription
    /// repeat the same type check before touching _slider or _inputNum.
    /// </summary>
    private void InitView()
    {
        bool isOneExchange = true;
        if (_goodsModel.itemType == 2 || _goodsModel.itemType == 10)
        {
            isOneExchange = false;
        }

        _goExchangeOne.SetActive(isOneExchange);
        _goExchangeMultiple.SetActive(!isOneExchange);

        if (isOneExchange)
        {
            InitOneExchangeView();
        }
        else
        {
            InitMultipleExchangeView();
        }
    }

    protected override void onStart()
    {
        base.onStart();
    }

    /// <summary>
    /// The null checks make each lookup and listener registration happen once, even when the window
    /// is shown again for a different item.
    /// </summary>
    private void InitMultipleExchangeView()
    {
        if (_txtDescriptionMultiple == null)
        {
            _txtDescriptionMultiple = _window.Find("ExchangeMultiple/Describe/Text").GetComponent<QWText>();
        }

        if (_btnSub == null)
        {
            _btnSub = _window.Find("ExchangeMultiple/Exchange/BtnSub").GetComponent<QWButton>();
            _btnSub.onClickFunc = OnBtnSubClick;
        }

        if (_btnAdd == null)
        {
            _btnAdd = _window.Find("ExchangeMultiple/Exchange/BtnAdd").GetComponent<QWButton>();
            _btnAdd.onClickFunc = OnBtnAddClick;
        }

        if (_inputNum == null)
        {
            _inputNum = _window.Find("ExchangeMultiple/Exchange/ExchangeNum").GetComponent<UnityEngine.UI.InputField>();
            _inputNum.onEndEdit.AddListener(OnInputSubmit);
        }

        if (_btnMultipleExchange == null)
        {
            _btnMultipleExchange = _window.Find("ExchangeMultiple/Exchange/BtnExchange").GetComponent<QWButton>();
            _btnMultipleExchange.onClickFunc = OnBtnMultipleExchangeClick;
        }

        if (_slider == null)
        {
            _slider = _window.Find("ExchangeMultiple/Exchange/Slider").GetComponent<UnityEngine.UI.Slider>();
            _slider.onValueChanged.AddListener(OnValueChanged);
        }
    }

    private void InitOneExchangeView()
    {
        if (_txtDescriptionOne == null)
        {
            _txtDescriptionOne = _window.Find("ExchangeOne/Describe").GetComponent<QWText>();
        }

        if (_btnOneExchange == null)
        {
            _btnOneExchange = _window.Find("ExchangeOne/BtnExchange").GetComponent<QWButton>();
            _btnOneExchange.onClickFunc = OnBtnOneExchangeClick;
        }
    }

    /// <summary>
    /// _goodsModel must be assigned before InitView, which reads itemType, and InitView must run
    /// before the slider is configured. The closing SetGoodsDescription call resets the quantity to
    /// 0 with an empty description; onShow then supplies the real text.
    /// </summary>
    public void SetGoodsDetail(GoodsModel goodsModel)
    {
        // Loads the score detail text once through a callback and caches it on DataProps; nothing
        // here reads it.
        if (Extension.IsNullOrEmpty(QWData.DataModule<QWData.DataProps>.Instance.ScoreDetailContent))
        {
            QWLib.LanguageManager.getValue(180306002, (str) =>
            {
                QWData.DataModule<QWData.DataProps>.Instance.ScoreDetailContent = (string)str;
            });
        }

        _txtMyLottery.text = QWData.DataModule<QWData.DataUser>.Instance.lottery + string.Empty;

        _goodsModel = goodsModel;

        InitView();

        _price = 0;
        _maxValue = 0;
        uint.TryParse(goodsModel.price, out _price);

        if (_goodsModel.itemType == 2 || _goodsModel.itemType == 10)
        {
            if (_price != 0)
            {
                // Integer division: a balance of 250 at price 60 gives a maximum of 4. A price of
                // 0 leaves the maximum at 0, which disables the slider.
                _maxValue = QWData.DataModule<QWData.DataUser>.Instance.lottery / _price;
            }

            _slider.enabled = _maxValue != 0;
            _slider.maxValue = _maxValue;
        }

        _txtGoodsName.text = goodsModel.itemName;

        // A url starting with "http" is loaded from the CDN; anything else is treated as a sprite
        // name in the shop atlas. Only one of the two images is left visible.
        if (_goodsModel.url.StartsWith("http"))
        {
            ImageEx.SetCdnImage(_imgGoodsIcon, _goodsModel.url, true, true, null);
            _imgGoodsIcon.gameObject.SetActive(true);
            _imgGoodsIconAtlas.gameObject.SetActive(false);
        }
        else
        {
            ImageEx.setPic(_imgGoodsIconAtlas, "Atlas/Shop/Shop", _goodsModel.url);
            _imgGoodsIconAtlas.gameObject.SetActive(true);
            _imgGoodsIcon.gameObject.SetActive(false);
        }

        // Shows the discounted price, for example "100" with a discount of 20 shows 80. For the
        // quantity panel, SetInputNum later replaces this text with num * _price.
        if (goodsModel.vipDiscount != 0)
        {
            _txtGoodsPrice.text = string.Concat(int.Parse(goodsModel.price) - goodsModel.vipDiscount, string.Empty);
        }
        else
        {
            _txtGoodsPrice.text = goodsModel.price;
        }

        if (goodsModel.realCoin != 0)
        {
            _txtRealCoin.text = string.Format(QWLib.LanguageManager.getValueEx(10150012), goodsModel.price, GlobalTool.formateMoney(goodsModel.realCoin, GlobalTool.FormateMoneyType.TypeFloatW));
        }
        else
        {
            _txtRealCoin.text = string.Empty;
        }

        SetGoodsDescription(string.Empty);
    }

    /// <summary>
    /// For the quantity panel, stores the template, extracts the per-unit number and resets the
    /// quantity to 0. For the single panel, shows the text as is and the score for one unit.
    /// </summary>
    public void SetGoodsDescription(string description)
    {
        if (_goodsModel.itemType == 2 || _goodsModel.itemType == 10)
        {
            _description = description;
            _oneGoodsValue = GetGoodsValue(description);
            SetInputNum(0);
        }
        else
        {
            _txtDescriptionOne.text = description;
            SetScore(1);
        }
    }

    private void OnBtnMultipleExchangeClick()
    {
        // A zero quantity shows a message and sends nothing.
        if (_buyCount == 0)
        {
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10150025));
            return;
        }

        // The wait window is shown only when ExchangeCheck returns true; ExchangeCheckNotify or
        // ExchangeGoodsNotify hides it.
        if (QWLib.MonoManagerBase<QWLib.MysteryShopManager, QWLib.IMysteryShopManager>.Instance.ExchangeCheck(_goodsModel.itemId, _buyCount))
        {
            WaitWindow.Instance.show(0);
        }
    }

    private void OnBtnOneExchangeClick()
    {
        // Accounts that can still bind a mobile number are asked to bind first, and OK leads to
        // OnBindMobile. Otherwise an empty shipping mobile opens the information window, and only
        // a present one goes on to the check for one unit.
        if (QWLib.ManagerBase<QWLib.AccountManger, QWLib.IAccountManger>.Instance.CanBindMobile())
        {
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, QWLib.LanguageManager.getValueEx(LanguageKeyDefine.Cancel));
            MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, QWLib.LanguageManager.getValueEx(LanguageKeyDefine.Confirm), OnBindMobile);
            MessageNotify.Instance.showNotify(QWLib.LanguageManager.getValueEx(10150024), string.Empty, false, true);
        }
        else
        {
            var mobile = QWData.DataModule<DataMysteryShop>.Instance.ShippingAddress.Mobile;

            if (Extension.IsNullOrEmpty(mobile))
            {
                WindowManager.AddSubWindow<PersonalInformationWindow>(true, true, null);
            }
            else if (QWLib.MonoManagerBase<QWLib.MysteryShopManager, QWLib.IMysteryShopManager>.Instance.ExchangeCheck(_goodsModel.itemId, 1))
            {
                WaitWindow.Instance.show(0);
            }
        }
    }

    /// <summary>
    /// 游客账号手机号绑定
    /// </summary>
    void OnBindMobile()
    {
        WindowManager.AddWindow<UserInfoWindow>(CreateWinMode.CloseCurWin);
    }

    /// <summary>
    /// Stops at 0 because unsigned subtraction would wrap 0 - 1 to 4294967295.
    /// </summary>
    private void OnBtnSubClick()
    {
        uint num;

        if (_buyCount == 0)
        {
            num = _buyCount;
        }
        else
        {
            num = _buyCount - 1;
        }

        SetInputNum(num);
    }

    /// <summary>
    /// Stops at _maxValue: with a maximum of 4, a quantity of 4 stays 4.
    /// </summary>
    private void OnBtnAddClick()
    {
        uint num;

        if (_buyCount >= _maxValue)
        {
            num = _maxValue;
        }
        else
        {
            num = _buyCount + 1;
        }

        SetInputNum(num);
    }

    void OnValueChanged(float value)
    {
        // The float is truncated toward zero before use; the slider range is 0 to _maxValue.
        var num = (uint)value;
        SetInputNum(num);
    }

    void OnInputSubmit(object o)
    {
        string str = _inputNum.text.Trim();
        uint num;

        // Strips leading minus signs and zeros: "-007" becomes "7". "000" becomes empty and is
        // reset to "0".
        str = str.TrimStart('-').TrimStart('0');

        if (Extension.IsNullOrEmpty(str))
        {
            str = "0";
            _inputNum.text = str;
        }

        // On a failed parse TryParse leaves num at 0, so "12a" shows a message and sets the
        // quantity to 0. A value above the maximum shows a message and is clamped: "9" with a
        // maximum of 4 gives 4.
        if (!uint.TryParse(str, out num))
        {
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(10150077));
        }
        else if (_maxValue < num)
        {
            MessageNotify.Instance.showMessageNotify(QWLib.LanguageManager.getValueEx(2055));
            num = _maxValue;
        }

        SetInputNum(num);
    }

    /// <summary>
    /// Updates the quantity, input text, slider, description, price and score together, so every
    /// input path leaves them consistent.
    /// </summary>
    void SetInputNum(uint num)
    {
        _buyCount = num;
        _inputNum.text = string.Empty + num;
        _slider.value = num;

        if (num != 0)
        {
            uint value;

            if (_goodsModel.realCoin == 0)
            {
                // Template "Get 50 coins" with 3 units shows "Get 150 coins". Replace changes
                // every occurrence of the digits "50", including any inside a longer number.
                value = num * _oneGoodsValue;
            }
            else
            {
                // realCoin is scaled down by 10000 and truncated per unit: realCoin 25000 gives 2
                // per unit, so 3 units show 6.
                value = num * (uint)(_goodsModel.realCoin * 1d / 10000d);
            }

            _txtDescriptionMultiple.text = _description.Replace(_oneGoodsValue + string.Empty, value + string.Empty);
            _txtGoodsPrice.text = (num * _price) + string.Empty;
        }
        else
        {
            if (_goodsModel.realCoin == 0)
            {
                _txtDescriptionMultiple.text = _description;
            }
            else
            {
                // At quantity 0 the unscaled quotient is shown instead, so realCoin 25000 shows
                // "2.5".
                _txtDescriptionMultiple.text = _description.Replace(_oneGoodsValue + string.Empty, (_goodsModel.realCoin * 1d / 10000d) + string.Empty);
            }

            _txtGoodsPrice.text = _price + string.Empty;
        }

        SetScore(num);
    }

    /// <summary>
    /// The needScore text is computed from score and ExchangeScale: score 150 over value 100 is
    /// 1.5, rounded up to 2, times point 10 and 3 units gives 60. A totalExp of 0 forces it to 0.
    /// The quota block below then replaces that text, so the displayed value is num * quota (quota
    /// 5 with 3 units shows 15) or the fallback string.
    /// </summary>
    void SetScore(uint num)
    {
        uint needScore = 0;
        double a = 0;

        if (QWData.DataModule<QWData.DataMysteryShop>.Instance.ExchangeScale.point != 0
            && QWData.DataModule<QWData.DataMysteryShop>.Instance.ExchangeScale.value != 0)
        {
            a = _goodsModel.score * 1d / QWData.DataModule<QWData.DataMysteryShop>.Instance.ExchangeScale.value;
            var b = System.Math.Ceiling(a);
            var c = (uint)b;

            needScore = c * num * QWData.DataModule<QWData.DataMysteryShop>.Instance.ExchangeScale.point;
        }

        if (QWData.DataModule<QWData.DataUser>.Instance.totalExp == 0)
        {
            needScore = 0;
        }

        if (needScore != 0)
        {
            _txtNeedScore.text = needScore + string.Empty;
        }
        else
        {
            _txtNeedScore.text = QWLib.LanguageManager.getValueEx(10150023);
        }

        if (_goodsModel.quota != 0)
        {
            _txtNeedScore.text = (num * _goodsModel.quota) + string.Empty;
        }
        else
        {
            _txtNeedScore.text = QWLib.LanguageManager.getValueEx(10150023);
        }
    }

    private uint GetGoodsValue(string str)
    {
        uint value = 0;

        if (string.IsNullOrEmpty(str))
        {
            return value;
        }

        // Drops every character other than digits and '.': "Get 50 coins" becomes "50", and "2 x
        // 50" becomes "250". A result such as "1.5" fails uint.TryParse and returns 0.
        str = System.Text.RegularExpressions.Regex.Replace(str, "[^\\d.\\d]", string.Empty);

        if (System.Text.RegularExpressions.Regex.IsMatch(str, @"^[+-]?\d*[.]?\d*$"))
        {
            uint.TryParse(str, out value);
        }

        return value;
    }

    /// <summary>
    /// Sends the exchange with the current _buyCount. ExchangeCheckNotify calls it for types 2 and
    /// 10 after a successful check.
    /// </summary>
    public void ExchangeCoin()
    {
        var cmd = new QWData.ExchangeGoods();
        cmd.itemId = _goodsModel.itemId;
        cmd.num = _buyCount;
        QWLib.MonoManagerBase<QWLib.MysteryShopManager, QWLib.IMysteryShopManager>.Instance.ExchangeGoods(cmd, _goodsModel);
    }

    void OnBtnHelpClick()
    {
        WindowManager.AddSubWindow<MarketHelpWindow>(true, true, 0);
    }

    private void ExchangeCheckNotify(int id, object param)
    {
        var result = (QWData.MysteryShopResult)param;

        // On failure the wait window is hidden and the server message is shown.
        if (result.HttpResult != QWLib.HttpResult.Succ)
        {
            WaitWindow.Instance.hide();
            MessageNotify.Instance.showMessageNotify(result.ErrorMsg, onClose);
        }
        else
        {
            // Quantity items go straight to the exchange with the wait window still up. Other
            // items open the information window, without the goods model for type 6 when an
            // address is still required.
            if (_goodsModel.itemType == 2 || _goodsModel.itemType == 10)
            {
                ExchangeCoin();
            }
            else
            {
                WaitWindow.Instance.hide();

                if (QWData.DataModule<DataMysteryShop>.Instance.ShippingAddress.IsNeedFillInAddressInfo && _goodsModel.itemType == 6)
                {
                    WindowManager.AddSubWindow<PersonalInformationWindow>(true, true, null);
                }
                else
                {
                    WindowManager.AddSubWindow<PersonalInformationWindow>(true, true, _goodsModel);
                }
            }
        }
    }

    private void ExchangeGoodsNotify(int id, object param)
    {
        // The wait window is hidden whatever the result; only success closes this window. The
        // result is kept in goodExchangeResult.
        WaitWindow.Instance.hide();

        goodExchangeResult = (QWData.GoodExchangeResult)param;

        if (goodExchangeResult.HttpResult == QWLib.HttpResult.Succ)
        {
            Close();
        }
    }

}
