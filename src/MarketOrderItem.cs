/*
 * Renders one exchange order row in a table. init stores the ExchangeOrderInfo, and show writes
 * its name, id and localized status. The exchange button appears only for out-of-stock orders.
 * Pressing it asks for confirmation and then sends a refund request for the order id.
 */
using QWData;
using QWLib;
using System;
using UnityEngine;

public class MarketOrderItem : UITableItemBase
{
		private QWText _txtname;

		private QWText _txtStatus;

		private QWText _txtID;

		private GameObject _btnExchangeGold;

		/// <summary>
		/// Set by init and cleared by Clear. show and the button handlers read it, so show must
		/// follow init.
		/// </summary>
		private QWData.ExchangeOrderInfo _exchangeOrderInfo;

		protected override void OnInitView()
		{
			base.OnInitView();
			this._txtname = this._transform.Find("Name").GetComponent<QWText>();
			this._txtStatus = this._transform.Find("Status").GetComponent<QWText>();
			this._txtID = this._transform.Find("ID").GetComponent<QWText>();
			this._btnExchangeGold = base.transform.FindChild("BtnExchangeGold").gameObject;
			// Wires the BtnExchangeGold child to OnBtnExchangeClicked once, when the view is
			// initialised.
			QWButton.initButton(base.transform, "BtnExchangeGold", new Action(this.OnBtnExchangeClicked), true);
		}

		public override void Clear()
		{
			this._exchangeOrderInfo = null;
		}

		public override void init(object data)
		{
			this._exchangeOrderInfo = (QWData.ExchangeOrderInfo)data;
		}

		public override void show()
		{
			// Hidden on every show so that only an OutOfStock status, handled in SetOrderStatus,
			// makes it visible again, even when the same item later shows another order.
			this._btnExchangeGold.SetActive(false);
			this._txtname.text = this._exchangeOrderInfo.orderName;
			this._txtID.text = this._exchangeOrderInfo.orderId.ToString();
			// orderStatus is a string, and int.Parse throws FormatException if it is not a whole
			// number.
			this.SetOrderStatus(int.Parse(this._exchangeOrderInfo.orderStatus));
		}

		private void SetOrderStatus(int status)
		{
			// Any value outside the four listed cases, including numbers with no matching enum
			// member, falls through to the default text.
			QWData.OrderStatus orderStatus = (QWData.OrderStatus)status;
			switch (orderStatus)
			{
			case QWData.OrderStatus.InDelivery:
				this._txtStatus.text = LanguageManager.getValueEx(10150017);
				break;
			case QWData.OrderStatus.Finish:
				this._txtStatus.text = LanguageManager.getValueEx(10150018);
				break;
			case QWData.OrderStatus.Returned:
				this._txtStatus.text = LanguageManager.getValueEx(10150075);
				break;
			case QWData.OrderStatus.OutOfStock:
				this._txtStatus.text = LanguageManager.getValueEx(10150019);
				this._btnExchangeGold.SetActive(true);
				break;
			default:
				this._txtStatus.text = LanguageManager.getValueEx(10150016);
				break;
			}
		}

		private void AccelerateOrder()
		{
			// The order id is stored in DataMysteryShop before GoCharge is called.
			DataModule<DataMysteryShop>.Instance.AccelerateOrderId = this._exchangeOrderInfo.orderId.ToString();
			MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.GoCharge();
		}

		private void OnBtnExchangeClicked()
		{
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageKeyDefine.Cancel, null);
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageKeyDefine.Confirm, new Action(this.ExchangeGold));
			// The order's ticket is formatted into the localized message, and confirming calls
			// ExchangeGold.
			MessageNotify.Instance.showNotify(string.Format(LanguageManager.getValueEx(10150076), this._exchangeOrderInfo.ticket), LanguageManager.getValueEx(2011), true, true);
		}

		private void ExchangeGold()
		{
			// The refund request carries the order id as a string; this class handles no reply to
			// it.
			MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqRefundOrder(this._exchangeOrderInfo.orderId.ToString());
		}
}
