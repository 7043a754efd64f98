/*
 * Drives one gun row in an equipment list, showing name, icon, count, lifespan in days, price,
 * lock state and buy/equip buttons. While an equip entry for the same item still has time left, it
 * also shows a countdown. Init stores the backpack item and equip info, loads the item's detail
 * model first if it is missing, and then calls ShowUI, which sets all visibility. Buying goes
 * through a confirmation dialog, then a diamond check, then a BackpackManager request; backpack
 * events then refresh the row. AddEventListeners relies on the buttons that OnInitView finds.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using UnityEngine.UI;
using QWLib;
using QWData;

public class GunEquipItem : QWMonoBehaviour
{
	private QWText _txtName;

	private QWText _txtLeftTime;

	private QWText _txtCount;

	private QWText _txtUserDay;

	private QWText _txtPrice;

	private Image _imgItemIcon;

	private GameObject _goLockObj;

	private QWButton _btnBuy;

	private QWButton _btnBuyMonthCard;

	private QWButton _btnEquip;

	private BackpackItemInfoModel _gunItemInfo;

	private GunItemEquipInfo _gunItemEquipInfo;

	/// <summary>
	/// True when the item id equals 5999999; it decides whether the plain buy button or the
	/// month-card buy button is offered.
	/// </summary>
	private bool _bIsMonthCard;

	/// <summary>
	/// Starts as DateTime.MinValue, so the first Update after the countdown becomes visible
	/// refreshes it at once.
	/// </summary>
	private DateTime _lastTime;

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void OnInitView()
	{
		base.OnInitView();
		_txtName = UITools.findChild<QWText>(_transform, "Name");
		_txtLeftTime = UITools.findChild<QWText>(_transform, "Time");
		_txtCount = UITools.findChild<QWText>(_transform, "Count");
		_txtUserDay = UITools.findChild<QWText>(_transform, "UserDay/Day");
		_txtPrice = UITools.findChild<QWText>(_transform, "BtnBuy/QWText");
		_imgItemIcon = UITools.findChild<Image>(_transform, "GunIcon");
		_goLockObj = _transform.FindChild("Lock").gameObject;
		_btnBuy = UITools.findChild<QWButton>(_transform, "BtnBuy");
		_btnBuyMonthCard = UITools.findChild<QWButton>(_transform, "BtnBuyMonthCard");
		_btnEquip = UITools.findChild<QWButton>(_transform, "BtnEquip");
		// These are placeholder states until data arrives; ShowUI and SetGunCount overwrite all
		// three.
		_btnEquip.gameObject.SetActive(true);
		_btnBuy.gameObject.SetActive(true);
		_btnBuyMonthCard.gameObject.SetActive(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		Register(Event_Backpack.OnRecvBuyBackpackItemResponse, OnRecvBuyBackpackItemResponse);
		Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
		_btnBuy.onClickFunc = OnBtnBuy;
		_btnEquip.onClickFunc = OnBtnEquip;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// The countdown only runs while ShowUI has made the time text visible, which happens only
		// for an unexpired equip entry of this item.
		if (Extension.IsNullOrDestroyed(_gunItemEquipInfo))
		{
			return;
		}
		if (!_txtLeftTime.gameObject.activeSelf)
		{
			return;
		}
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = now - _lastTime;
		// This throttles refreshes to roughly once a second; with frames 0.4 s apart, the third
		// frame (1.2 s) passes.
		if (!(timeSpan.TotalSeconds > 1.0))
		{
			return;
		}
		_lastTime = now;
		string text = GetTime();
		_txtLeftTime.text = text;
		// An empty string means remainTime reached zero. Hiding the text stops further ticks
		// through the activeSelf check, so the worn-items request is sent once.
		if (!Extension.IsNullOrEmpty(text))
		{
			return;
		}
		_txtLeftTime.gameObject.SetActive(false);
		ReqMsgBase.GetNewItem<ReqUserEquipedItem>().req();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init(BackpackItemInfoModel gunItemData, GunItemEquipInfo gunItemEquipData)
	{
		_gunItemInfo = gunItemData;
		_gunItemEquipInfo = gunItemEquipData;
		_bIsMonthCard = (_gunItemInfo.itemId == 5999999);
		// ShowUI reads lifeCycle and buyPrice from the detail model, so a missing model is fetched
		// first and the UI is drawn in its callback.
		if (Extension.IsNullOrDestroyed(_gunItemInfo.itemInfoDetailModel))
		{
			_gunItemInfo.GetBackpackItemInfoDetailModel(delegate
			{
				ShowUI();
			});
			return;
		}
		ShowUI();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ShowUI()
	{
		_txtLeftTime.gameObject.SetActive(false);
		_txtName.text = _gunItemInfo.itemName;
		_txtUserDay.text = GetLeftTimeDay(_gunItemInfo.itemInfoDetailModel.lifeCycle);
		_txtPrice.text = _gunItemInfo.itemInfoDetailModel.buyPrice.ToString();
		ImageEx.setPic(_imgItemIcon, "Atlas/GameScene/Gun", _gunItemInfo.itemIcon);
		// SetGunCount sets the count-based button state; the branches below override it only when
		// the equip info refers to this same item.
		SetGunCount();
		if (Extension.IsNullOrDestroyed(_gunItemEquipInfo))
		{
			return;
		}
		if (_gunItemEquipInfo.itemTypeId != _gunItemInfo.itemId)
		{
			return;
		}
		// For an expired entry, the buttons depend on the owned count as in SetGunCount, and the
		// equip label is reset to text 10250006.
		if (_gunItemEquipInfo.leftTime <= 0)
		{
			_txtLeftTime.gameObject.SetActive(false);
			uint itemNum = _gunItemInfo.itemNum;
			_goLockObj.gameObject.SetActive(itemNum == 0);
			_btnEquip.gameObject.SetActive(itemNum != 0);
			_btnEquip.Text.text = LanguageManager.getValueEx(10250006);
			if (_bIsMonthCard)
			{
				_btnBuy.gameObject.SetActive(false);
				_btnBuyMonthCard.gameObject.SetActive(itemNum == 0);
			}
			else
			{
				_btnBuy.gameObject.SetActive(itemNum == 0);
				_btnBuyMonthCard.gameObject.SetActive(false);
			}
			return;
		}
		// While time remains, equipping is offered whatever the owned count is, and the label
		// switches on status 1.
		_txtLeftTime.gameObject.SetActive(true);
		_txtLeftTime.text = GetTime();
		_goLockObj.SetActive(false);
		_btnBuy.gameObject.SetActive(false);
		_btnBuyMonthCard.gameObject.SetActive(false);
		_btnEquip.gameObject.SetActive(true);
		if (_gunItemEquipInfo.status == 1)
		{
			_btnEquip.Text.text = LanguageManager.getValueEx(10250007);
		}
		else
		{
			_btnEquip.Text.text = LanguageManager.getValueEx(10250006);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private string GetLeftTimeDay(uint second)
	{
		if (second == 0)
		{
			return LanguageManager.getValueEx(10250008);
		}
		// Integer division truncates, so 259200 s gives 3 and 100000 s gives 1.
		return (second / 3600u / 24u).ToString() + LanguageManager.getValueEx(2084);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SetGunCount()
	{
		uint itemNum = _gunItemInfo.itemNum;
		_txtCount.text = itemNum.ToString();
		_txtCount.gameObject.SetActive(itemNum != 0);
		_goLockObj.gameObject.SetActive(itemNum == 0);
		_btnEquip.gameObject.SetActive(itemNum != 0);
		if (!_bIsMonthCard)
		{
			_btnBuy.gameObject.SetActive(itemNum == 0);
			_btnBuyMonthCard.gameObject.SetActive(false);
		}
		else
		{
			_btnBuy.gameObject.SetActive(false);
			_btnBuyMonthCard.gameObject.SetActive(itemNum == 0);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnRecvBuyBackpackItemResponse(int nEvent, object param)
	{
		BuyBackpackItemResultInfo buyBackpackItemResultInfo = (BuyBackpackItemResultInfo)param;
		// Only result 0 for this row's item counts. The buttons are switched directly here,
		// without reading itemNum.
		if (buyBackpackItemResultInfo.result != 0)
		{
			return;
		}
		if (buyBackpackItemResultInfo.itemId != _gunItemInfo.itemId)
		{
			return;
		}
		_btnEquip.gameObject.SetActive(true);
		_btnBuy.gameObject.SetActive(false);
		_btnBuyMonthCard.gameObject.SetActive(false);
		_goLockObj.gameObject.SetActive(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnBackpackItemNumChangeNotify(int id, object param)
	{
		// The payload is an item id and is matched against this row's item.
		uint num = (uint)param;
		if (num != _gunItemInfo.itemId)
		{
			return;
		}
		// Before the detail model arrives ShowUI cannot run; the load's callback shows the count.
		if (Extension.IsNullOrDestroyed(_gunItemInfo.itemInfoDetailModel))
		{
			return;
		}
		ShowUI();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnBtnEquip()
	{
		// Type 1 is sent when there is no equip info or its status is not 1; it asks for
		// confirmation first, while type 0 is sent at once.
		uint type = 1u;
		if (_gunItemEquipInfo != null && _gunItemEquipInfo.status == 1)
		{
			type = 0u;
		}
		if (type != 0)
		{
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(LanguageKeyDefine.Cancel), null);
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(LanguageKeyDefine.Confirm), delegate
			{
				ReqMsgBase.GetNewItem<ReqEquippingItem>().req(_gunItemInfo.itemId, type);
			});
			MessageNotify.Instance.showNotify(string.Format(LanguageManager.getValueEx(10250009), _gunItemInfo.itemName), string.Empty, false, true);
		}
		else
		{
			ReqMsgBase.GetNewItem<ReqEquippingItem>().req(_gunItemInfo.itemId, type);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnBtnBuy()
	{
		// The confirmation text needs buyPrice, so a missing detail model is fetched before the
		// dialog opens.
		if (!Extension.IsNullOrDestroyed(_gunItemInfo.itemInfoDetailModel))
		{
			ShowBuyConfirm();
			return;
		}
		_gunItemInfo.GetBackpackItemInfoDetailModel(delegate
		{
			ShowBuyConfirm();
		});
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ShowBuyConfirm()
	{
		MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(LanguageKeyDefine.Cancel), null);
		MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(LanguageKeyDefine.Confirm), delegate
		{
			DoBugItem();
		});
		MessageNotify.Instance.showNotify(string.Format(LanguageManager.getValueEx(10250003), _gunItemInfo.itemInfoDetailModel.buyPrice), string.Empty, false, true);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void DoBugItem()
	{
		// The purchase request always asks for quantity 1; its outcome arrives through
		// OnRecvBuyBackpackItemResponse.
		if (DataModule<DataUser>.Instance.diamond >= _gunItemInfo.itemInfoDetailModel.buyPrice)
		{
			MonoManagerBase<BackpackManager, IBackpackManager>.Instance.ReqBuyBackpackItem(_gunItemInfo.itemId, 1u);
			return;
		}
		MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10190025), null);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private string GetTime()
	{
		uint num = _gunItemEquipInfo.remainTime();
		if (num <= 0)
		{
			// Update reads this empty result as expiry.
			return string.Empty;
		}
		// Convert.ToInt32 throws OverflowException for values above int.MaxValue.
		TimeSpan timeSpan = new TimeSpan(0, 0, Convert.ToInt32(num));
		// For example, 90061 s is 1 day 1 hour and goes through the day format with its minute
		// dropped, while 5400 s is 0 days and gives 1 hour 30 minutes.
		if (timeSpan.Days > 0)
		{
			return string.Format(LanguageManager.getValueEx(10250005), string.Format(LanguageManager.getValueEx(10250010), timeSpan.Days, timeSpan.Hours));
		}
		return string.Format(LanguageManager.getValueEx(10250005), string.Format(LanguageManager.getValueEx(10250011), timeSpan.Hours, timeSpan.Minutes));
	}
}
