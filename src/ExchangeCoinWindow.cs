/*
 * Lets the player exchange their lottery balance for a chosen quantity of one backpack item, whose
 * data is fetched from the server when the window opens. onShow shows a wait screen and requests
 * item 1000000, and InitView fills in the view, works out the largest affordable count and hides
 * the wait screen. The buttons, slider and text field all go through SetInputNum, which keeps
 * _buyCount, the field, the slider and the description in step. ExchangeCoin sends the purchase,
 * and the registered response handler reports the result and closes the window on success.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWData;
using QWLib;

/// <summary>
/// 兑换代币窗口
/// </summary>
public class ExchangeCoinWindow : WindowBase
{
	private QWText _txtTitle;
	private QWText _txtPrice;
	private QWText _txtMyLottery;
	private QWText _txtDescribe;
	private QWButton _btnSub;
	private QWButton _btnAdd;
	private InputField _inputNum;
	private Slider _slider;
	private QWButton _btnExchange;
	
	private uint _itemId;
	private uint _buyCount; //购买的金条数量
	private uint _maxValue; //金条的最大数量
	private int _exchangeNum;
	
	public ExchangeCoinWindow(){} 
	
	protected override void OnInitView()
	{
		base.OnInitView();

		_txtTitle = UITools.findChild<QWText>(_window, "CoinInfo/Title");
		_txtPrice = UITools.findChild<QWText>(_window, "CoinInfo/Price/Text");
		_txtMyLottery = UITools.findChild<QWText>(_window, "Lottery/MyLottery");
		_txtDescribe = UITools.findChild<QWText>(_window, "Exchange/Describe/Text");
		_btnSub = UITools.findChild<QWButton>(_window, "Exchange/Exchange/BtnSub");
		_btnAdd = UITools.findChild<QWButton>(_window, "Exchange/Exchange/BtnAdd");
		_inputNum = UITools.findChild<InputField>(_window, "Exchange/Exchange/ExchangeNum");
		_slider = UITools.findChild<Slider>(_window, "Exchange/Exchange/Slider");
		_btnExchange = UITools.findChild<QWButton>(_window, "Exchange/Exchange/BtnExchange");
		
		_btnAdd.onClickFunc = OnBtnAddClick;
		_btnSub.onClickFunc = OnBtnSubClick;
		_btnExchange.onClickFunc = ExchangeCoin;
		
		_slider.onValueChanged.AddListener(OnValueChanged);
		_inputNum.onEndEdit.AddListener(OnInputSubmit);
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();

		Register(Event_Backpack.OnRecvBuyBackpackItemResponse, OnRecvBuyBackpackItemResponse);
	}

	protected override void onShow()
	{
		base.onShow();
		
		WaitWindow.Instance.show();
		
		ManagerBase<ItemsManager, IItemsManager>.Instance.GetBackpackItemFromServer(1000000, InitView); 
	}

	private void InitView(ItemInfoModel info)
	{
		if (info.buyPrice > 0)
		{
			// Integer division rounds down, so a balance of 250 at price 100 allows 2.
			_maxValue = DataModule<DataUser>.Instance.lottery / info.buyPrice; //可兑换金条的最大数量
		}
		else
		{
			_maxValue = 0;
		}
		_txtTitle.text = info.itemName;
		_txtPrice.text = info.buyPrice.ToString();
		// The item's sell price is the per-unit amount used in the description text.
		_exchangeNum = (int)info.sellPrice;
		_itemId = info.itemTypeId;
		_txtMyLottery.text = DataModule<DataUser>.Instance.lottery.ToString();
		_slider.enabled = _maxValue != 0; //当兑换数量为0时，滑块不能左右滑动
		_slider.maxValue = _maxValue;
		SetInputNum(0);
		
		WaitWindow.Instance.hide();
	}

	private void OnBtnSubClick()
	{
		// _buyCount is unsigned, so 0 - 1 would wrap to the largest value; the check below keeps
		// it at 0.
		var tempValue = _buyCount - 1;
		if (_buyCount == 0)
		{
			tempValue = _buyCount;
		}
		SetInputNum(tempValue);
	}

	private void OnBtnAddClick()
	{
		var tempValue = _buyCount + 1;
		if (tempValue > _maxValue)
		{
			tempValue = _maxValue;
		}
		SetInputNum(tempValue);
	}

	private void OnValueChanged(float value)
	{
		// The slider value is cut to a whole count, so 2.7 becomes 2.
		SetInputNum((uint)value);
	}

	private void OnInputSubmit(object o)
	{
		var str =  _inputNum.text.Trim();
		
		// Leading minus signs and zeros are removed, so "-007" becomes "7", and "000" becomes
		// empty and is then shown as "0".
		str = str.TrimStart(new char[] {'-'}).TrimStart(new char[] {'0'});
		
		if (str.IsNullOrEmpty())
		{
			str = "0";
			_inputNum.text = str;
		}
		
		// Parsing fails on non-digit text or a number too large for uint.
		if (!uint.TryParse(str, out var value))
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150077));
			SetInputNum(0);
			return;
		}

		if (value > _maxValue)
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(2055));
			value = _maxValue;
		}
		SetInputNum(value);
	}

	private void SetInputNum(uint num)
	{
		_buyCount = num;
		_inputNum.text = num.ToString();
		
		// Changing the slider can raise OnValueChanged, which calls back here with the same count.
		_slider.value = num;
		
		// A count of 0 is described as one unit, so with an amount of 5 it reads 5 × 1 = 5.
		if (num == 0)
		{
			num = 1;
		}

		_txtDescribe.text = string.Format(LanguageManager.getValueEx(10150081), _exchangeNum, num, _exchangeNum * num);
	}

	public void ExchangeCoin()
	{
		if (_buyCount == 0)
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150025));
			return;
		}

		MonoManagerBase<BackpackManager, IBackpackManager>.Instance.ReqBuyBackpackItem(_itemId, _buyCount);
	}
	
	private void OnRecvBuyBackpackItemResponse(int id, object param)
	{
		var info = (BuyBackpackItemResultInfo)param;

		// Any nonzero result is a failure, and the window stays open.
		if(info.result!=0)
		{
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150014));
			return;
		}
		
		MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150026));
		onClose();
	}
	
}
