/*
 * Drives the mystery shop's lottery tab. On init it finds the hot and normal toggles and goods
 * panels, and makes sure each panel has a MarketGoodsListPanel with its style. On start it
 * requests the address, picks a tab from the shared market selection, and fetches VIP recharge
 * items if none are cached. Replies to exchange and replenishment requests arrive as UI events and
 * are shown through MessageNotify.
 */
using QWData;
using QWLib;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MarketLotteryPanel : QWMonoBehaviour
{
		/// <summary>
		/// A copy of DataMarket.SelectType, taken in SwitchSelectedType before that shared value is
		/// reset to GoodsHot.
		/// </summary>
		private QWData.SelectedGoodsType _defaultSelectedType;

		private GameObject _goHotGoods;

		private GameObject _goNormalGoods;

		private UnityEngine.UI.Toggle _hot;

		private UnityEngine.UI.Toggle _normal;

		private QWData.GoodExchangeResult goodExchangeResult;

		public MarketWindow.ShopType CurSelectedMarketType
		{
			get;
			set;
		}

		protected override void OnInitView()
		{
			base.OnInitView();
			// Paths are relative to this panel's transform. A missing child makes Find return
			// null, and GetComponent then throws.
			this._hot = this._transform.Find("ToggleGroup/ToggHot").GetComponent<UnityEngine.UI.Toggle>();
			this._normal = this._transform.Find("ToggleGroup/ToggNormal").GetComponent<UnityEngine.UI.Toggle>();
			this._goHotGoods = this._transform.Find("HotPanel").gameObject;
			this._goNormalGoods = this._transform.Find("NormalPanel").gameObject;
			// This must run after both panel objects are found, because InitSubViewScript reads
			// them.
			this.InitSubViewScript();
		}

		private void InitSubViewScript()
		{
			MarketGoodsListPanel marketGoodsListPanel = this._goHotGoods.GetComponent<MarketGoodsListPanel>();
			// The style is set only when the component is added here. A MarketGoodsListPanel
			// already on the object keeps whatever style it has.
			if (marketGoodsListPanel == null)
			{
				this._goHotGoods.AddComponent<MarketGoodsListPanel>();
				marketGoodsListPanel = this._goHotGoods.GetComponent<MarketGoodsListPanel>();
				marketGoodsListPanel.CurGoodsStyle = QWData.GoodsStyle.Hot;
			}
			MarketGoodsListPanel marketGoodsListPanel2 = this._goNormalGoods.GetComponent<MarketGoodsListPanel>();
			if (marketGoodsListPanel2 == null)
			{
				this._goNormalGoods.AddComponent<MarketGoodsListPanel>();
				marketGoodsListPanel2 = this._goNormalGoods.GetComponent<MarketGoodsListPanel>();
				marketGoodsListPanel2.CurGoodsStyle = QWData.GoodsStyle.Normal;
			}
		}

		protected override void AddEventListeners()
		{
			base.AddEventListeners();
			// Replies to exchange and replenishment requests come back as these UI events and are
			// handled below.
			this.Register(Event_UI.recvExchangeGoodsNotify, new OnEventFunc(this.ExchangeGoodsNotify));
			this.Register(Event_UI.recvReqReplenishmentNotify, new OnEventFunc(this.ReqReplenishmentNotify));
		}

		private void ExchangeGoodsNotify(int id, object param)
		{
			// The wait indicator is hidden before the result is checked, so it closes on both
			// failure and success.
			WaitWindow.Instance.hide();
			// param must be a GoodExchangeResult, or the cast throws InvalidCastException; the
			// result is also kept in the field.
			this.goodExchangeResult = (QWData.GoodExchangeResult)param;
			if (this.goodExchangeResult.HttpResult != HttpResult.Succ)
			{
				MessageNotify.Instance.showMessageNotify(this.goodExchangeResult.ErrorMsg, null);
				return;
			}
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10150026), null);
		}

		private void ReReqGoodsList()
		{
			QWData.GoodsStyle goodsType = QWData.GoodsStyle.Hot;
			if (this._hot.isOn)
			{
				goodsType = QWData.GoodsStyle.Hot;
			}
			else if (this._normal.isOn)
			{
				goodsType = QWData.GoodsStyle.Normal;
			}
			MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqGoodsList(goodsType);
		}

		private void ReqReplenishmentNotify(int id, object param)
		{
			QWData.ReplenishmentResult replenishmentResult = (QWData.ReplenishmentResult)param;
			if (replenishmentResult.HttpResult != HttpResult.Succ)
			{
				MessageNotify.Instance.showMessageNotify(replenishmentResult.ErrorMsg, null);
				return;
			}
			// On success a dialog shows the reply's Description. Its Cancel button runs GoCharge,
			// while OK has no action attached.
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2102), new Action(this.GoCharge));
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2102), null);
			MessageNotify.Instance.showNotify(replenishmentResult.Description, string.Empty, false, true);
		}

		private void GoCharge()
		{
			MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.GoCharge();
		}

		protected override void onStart()
		{
			base.onStart();
			MonoManagerBase<MysteryShopManager, IMysteryShopManager>.Instance.ReqAddress();
			// This needs the toggles found in OnInitView, so it relies on the view being
			// initialised before start.
			this.SwitchSelectedType();
			// VIP recharge items are requested only when no server data is cached for MysteryShop.
			if (!ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.HasServerData(QWData.VipRechargeType.MysteryShop))
			{
				ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.ReqVipRechargeItems(QWData.VipRechargeType.MysteryShop, true, null);
			}
		}

		private void SwitchSelectedType()
		{
			// Both toggles are cleared first so that only the chosen one ends up on.
			this._hot.isOn = false;
			this._normal.isOn = false;
			this._defaultSelectedType = QWData.DataModule<QWData.DataMarket>.Instance.SelectType;
			QWData.SelectedGoodsType defaultSelectedType = this._defaultSelectedType;
			if (defaultSelectedType == QWData.SelectedGoodsType.GoodsNormal)
			{
				this._normal.isOn = true;
			}
			else
			{
				this._hot.isOn = true;
			}
			// The shared selection is reset to GoodsHot after use. For example, a stored
			// GoodsNormal turns on _normal now, and the next call turns on _hot unless something
			// sets GoodsNormal again.
			QWData.DataModule<QWData.DataMarket>.Instance.SelectType = QWData.SelectedGoodsType.GoodsHot;
		}
}
