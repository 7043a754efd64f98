/*
 * A reusable shop-list cell that shows one GoodsModel and reacts to taps on it. OnInitView finds
 * the child widgets by path once and zeroes the price labels. After that, init stores the model
 * and show draws it: the icon, the price by status, then the stock badge. Clicks go through the
 * same model's status, so show and OnItemClick both need a model set by init. Clear drops that
 * model.
 */
using System;
using DG.Tweening;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class MarketLotteryItem : UITableItemBase
{
    #region ?säË?à•?ãË?

    /// <summary>
    /// Whole-cell button; its interactable flag is set by show from the status and stock count.
    /// </summary>
    QWButton _btnItemBack;
    
    QWText _txtGoodsName;

    Image _imgGoodsIcon;

    Image _imgGoodsIconAtlas;
    
    GameObject _goCurrentPrice;

    QWText _txtCurOriginalPrice;

    GameObject _stock;

    GameObject _noStock;

    QWText _stockNub;

    GameObject _discountPrice;

    GameObject _normalPrice;

    QWText _txtDiscountPrice;

    QWText _txtNormalPrice;

    QWText _txtRealCoin;

    QWButton _detailBtn;
    
    /// <summary>
    /// Set by init and read by show, SetPrice and OnItemClick; null after Clear.
    /// </summary>
    GoodsModel _goodsModel;
    #endregion
  

    protected override void OnInitView()
    {
        base.OnInitView();
        _btnItemBack = _transform.findChild<QWButton>("ItemBack");
        _txtGoodsName = _transform.findChild<QWText>("ItemBack/GoodsName");
        _imgGoodsIcon = _transform.findChild<Image>("ItemBack/GoodsIcon");
        _imgGoodsIconAtlas = _transform.findChild<Image>("ItemBack/GoodsIconAtlas");
        // _goCurrentPrice, _txtCurOriginalPrice and _normalPrice all come from the BtnConvert
        // subtree, and the last two share the Lottery path. So showing or hiding _goCurrentPrice
        // also affects both price blocks.
        _goCurrentPrice = _transform.Find("ItemBack/BtnConvert").gameObject;
        _txtCurOriginalPrice = _transform.Find("ItemBack/BtnConvert/Lottery").GetComponent<QWText>();
        _discountPrice = _transform.FindChildObj("ItemBack/BtnConvert/Discount");
        _normalPrice = _transform.FindChildObj("ItemBack/BtnConvert/Lottery");
        _txtDiscountPrice = _transform.FindChild<QWText>("ItemBack/BtnConvert/Discount/Original");
        _txtNormalPrice = _transform.FindChild<QWText>("ItemBack/BtnConvert/Discount/Present");
        _txtRealCoin = _transform.FindChild<QWText>("ItemBack/UnitPrice");
        _detailBtn = _transform.FindChild<QWButton>("ItemBack/BtnDetails");
        // Hidden on init and never shown again by this class; the real-coin label starts empty
        // until SetPrice fills it.
        _detailBtn.gameObject.SetActive(false);
        _discountPrice.SetActive(false);
        _normalPrice.SetActive(false);
        _txtRealCoin.text = string.Empty;
        _noStock = _transform.FindChildObj("ItemBack/NoStock");
        _stock = _transform.FindChildObj("ItemBack/Stock");
        _stockNub = _transform.FindChild<QWText>("ItemBack/Stock/Nub");
        ResetView();
    }

    void ResetView()
    {
        // Placeholder text so a cell never shows stale values before its first show.
        _txtCurOriginalPrice.text="0";
        _txtNormalPrice.text="0";
        _txtDiscountPrice.text="0";
    }
    
    protected override void AddEventListeners()
    {
        _btnItemBack.onClickFunc = OnItemClick;
    }

    void OnItemClick()
    {
        // The status int is cast to GoodsStatus, and any value without a matching case does
        // nothing on click.
        switch ((GoodsStatus)_goodsModel.status)
        {
            case GoodsStatus.Available:
            case GoodsStatus.ShelvesDown:
                WindowManager.AddWindow<MarketLotteryItemDetailWindow>(CreateWinMode.KeepCurWin, true, true, _goodsModel);
                break;
            case GoodsStatus.Replenishment:
                MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqReplenishment(_goodsModel.itemId);
                break;
            case GoodsStatus.Shelves:
                MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150079));
                break;
            case GoodsStatus.ShelvesUp:
                // Both buttons must be set before showNotify. Cancel has no callback, and OK
                // routes to GoCharge.
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(LanguageKeyDefine.Cancel),null);
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(LanguageKeyDefine.OK), GoCharge);
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(10150078),string.Empty, false);
                break;
            default:
                break;
        }
    }

    void GoCharge()
    {
        MonoManagerBase<ObdalixManger,IObdalixManger>.Instance.GoCharge();
    }
    

    #region ?••Ê??ÓÓ?ìÂ??Ó
    public override void Clear()
    {
        _goodsModel = null;
    }

    public override void init(object data)
    {
        _goodsModel = (GoodsModel) data;
    }

    public override void show()
    {
        _txtGoodsName.text = _goodsModel.itemName;

        // A url starting with "http" loads from the CDN into one image. Otherwise the url is used
        // as a sprite name in the Shop atlas. Only the image in use stays active.
        if (_goodsModel.url.StartsWith("http"))
        {
            ImageEx.SetCdnImage(_imgGoodsIcon, _goodsModel.url);
            _imgGoodsIcon.gameObject.SetActive(true);
            _imgGoodsIconAtlas.gameObject.SetActive(false);
        }
        else
        {
            ImageEx.setPic(_imgGoodsIconAtlas,"Atlas/Shop/Shop", _goodsModel.url);
            _imgGoodsIconAtlas.gameObject.SetActive(true);
            _imgGoodsIcon.gameObject.SetActive(false);
        }

        GoodsStatus status = (GoodsStatus)_goodsModel.status;
        // This switch picks price visibility and a first _noStock state. The stock block below
        // always rewrites _noStock and interactable, so the Replenishment lock at this step never
        // survives to the screen.
        switch (status)
        {
            case GoodsStatus.Available:
                SetPrice(true);
                _noStock.SetActive(false);
                break;
            case GoodsStatus.ShelvesDown:
                SetPrice(true);
                _noStock.SetActive(false);
                break;
            case GoodsStatus.ShelvesUp:
                SetPrice(false);
                _noStock.SetActive(false);
                break;
            case GoodsStatus.Replenishment:
                SetPrice(true);
                _noStock.SetActive(true);
                _btnItemBack.interactable = false;
                break;
            case GoodsStatus.Shelves:
                SetPrice(false);
                _noStock.SetActive(false);
                break;
            default:
                SetPrice(false);
                _noStock.SetActive(false);
                break;
        }

        // -1 hides both stock badges and enables the cell. 0 shows NoStock and disables it. Any
        // other value, including other negatives, shows the count.
        if (_goodsModel.sotckQuantity == -1)
        {
            _noStock.SetActive(false);
            _stock.SetActive(false);
            _btnItemBack.interactable = true;
        }
        else if (_goodsModel.sotckQuantity == 0)
        {
            _stock.SetActive(false);
            _noStock.SetActive(true);
            _btnItemBack.interactable = false;
        }
        else
        {
            // Counts above 9 are capped for display: 12 shows "9+", and 5 shows "5".
            if (_goodsModel.sotckQuantity > 9)
            {
                _stockNub.text = "9+";
            }
            else
            {
               _stockNub.text = _goodsModel.sotckQuantity + ""; 
            }
           
            _stock.SetActive(true);
            _noStock.SetActive(false);
            _btnItemBack.interactable = true;
        }
    }

    private void SetPrice(bool visible)
    {
        // The BtnConvert block shows only when the status allows a price and costRmb is 0.
        if (visible && _goodsModel.costRmb == 0)
        {
            _goCurrentPrice.SetActive(true);
            _txtCurOriginalPrice.text = _goodsModel.price;
        }
        else
        {
            _goCurrentPrice.SetActive(false);
        }

        // A vipDiscount of 0 keeps the plain price block. Otherwise price must parse as an int, or
        // int.Parse throws. With price "100" and vipDiscount 20, "80" goes into the format string
        // on the Original label, and "100" goes on the Present label.
        if (_goodsModel.vipDiscount == 0)
        {
            _normalPrice.SetActive(true);
            _discountPrice.SetActive(false);
        }
        else
        {
            _normalPrice.SetActive(false);
            _discountPrice.SetActive(true);
            _txtDiscountPrice.text = string.Format(LanguageManager.getValueEx(10500040), (int.Parse(_goodsModel.price) - _goodsModel.vipDiscount) + "");
            _txtNormalPrice.text = _goodsModel.price;
        }

        // A realCoin of 0 clears the label. Otherwise price and the formatted realCoin fill a
        // localized template.
        if (_goodsModel.realCoin == 0)
        {
            _txtRealCoin.text = string.Empty;
        }
        else
        {
            _txtRealCoin.text = string.Format(LanguageManager.getValueEx(10150012), _goodsModel.price,
                GlobalTool.formateMoney(_goodsModel.realCoin, GlobalTool.FormateMoneyType.TypeFloatW));
        }
    }
    #endregion

   

}
