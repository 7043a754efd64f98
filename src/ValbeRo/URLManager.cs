/*
 * Builds the client's service endpoint URLs from configuration. Init reads host settings into four
 * UrlServer objects, each with an http and an https UrlItem, and restores the persisted recharge
 * server index. The public getters then append a fixed path through MakeGoodsURL, MakeObdalixURL
 * or MakeQueryAccountURL, which pick a UrlItem by scheme and, for recharge, by index. Init has to
 * run before any getter so the items hold configured hosts, and SwitchRechargeIndex changes which
 * recharge server later URLs use.
 */
using UnityEngine;
using QWLib;

namespace ValbeRo
{
	public class URLManager : ManagerBase<URLManager, IURLManager>, IURLManager
	{
		/// <summary>
		/// Hard-coded false, so every Make*URL helper takes its http branch; the https items are
		/// still initialized and logged.
		/// </summary>
		public bool useHttps
		{
			get
			{
				return false;
			}
		}

		private SRDebugDataGroup _debug = new SRDebugDataGroup("URLManager");

		private UrlServer _urlGoodsServer = new UrlServer();

		private UrlServer _urlObdalixServer = new UrlServer();

		private UrlServer _urlObdalixServer_1 = new UrlServer();

		private UrlServer _urlQueryAccountServer = new UrlServer();

		/// <summary>
		/// Chooses the recharge server: 1 selects _urlObdalixServer and any other value selects
		/// _urlObdalixServer_1.
		/// </summary>
		private int _obdalixServerIndex;

		public override void Init()
		{
			base.Init();
			// The mall server is configured as separate host and port keys, so the two-argument
			// InitServ is used, with the same host and port for both schemes.
			_urlGoodsServer.http.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("MallServer", string.Empty), ManagerBase<ConfigManager, IConfigManager>.Instance.getInt("MallServerPort", 0));
			_urlGoodsServer.https.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("MallServer", string.Empty), ManagerBase<ConfigManager, IConfigManager>.Instance.getInt("MallServerPort", 0));
			// Recharge servers have one full setting per scheme, which the single-argument
			// InitServ strips and splits into domain and port.
			_urlObdalixServer.http.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("RechargeServer", string.Empty));
			_urlObdalixServer.https.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("RechargeServerHttps", string.Empty));
			_urlObdalixServer_1.http.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("RechargeServer_1", string.Empty));
			_urlObdalixServer_1.https.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("RechargeServerHttps_1", string.Empty));
			// The account server reads the same setting for both schemes.
			_urlQueryAccountServer.http.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("AccountServer", string.Empty));
			_urlQueryAccountServer.https.InitServ(ManagerBase<ConfigManager, IConfigManager>.Instance.getString("AccountServer", string.Empty));
			// Default 1 applies when nothing has been saved, selecting the first recharge server.
			_obdalixServerIndex = Utility.SettingTool.ReadInt("RECHARGE_SERVER", 1);
			WriteDebug();
		}

		/// <summary>
		/// Cycles the index 1 to 2 to 1 and saves it so the choice survives restarts. A stored
		/// value of 2 or more resets to 1, and a value below 1, such as 0, becomes 1 on the next
		/// call.
		/// </summary>
		public void SwitchRechargeIndex()
		{
			if (_obdalixServerIndex < 2)
			{
				_obdalixServerIndex++;
			}
			else
			{
				_obdalixServerIndex = 1;
			}
			Utility.SettingTool.Save("RECHARGE_SERVER", _obdalixServerIndex);
		}

		private void WriteDebug()
		{
			// The group is emptied and rebuilt on each call; only the goods and two recharge
			// servers are added.
			_debug.Clear();
			_debug.AddData("useHttps", useHttps);
			_urlGoodsServer.WriteDebug(_debug);
			_urlObdalixServer.WriteDebug(_debug);
			_urlObdalixServer_1.WriteDebug(_debug);
			_debug.WriteDebug();
		}

		public string GetGoodsListURL()
		{
			return MakeGoodsURL("/shop/shop_list.aspx");
		}

		public string GetGoodsDescURL()
		{
			return MakeGoodsURL("/shop/item_desc.aspx");
		}

		public string GetGoodsExchangeCheckURL()
		{
			return MakeGoodsURL("/shop/exchange_check.aspx");
		}

		public string GetGoodsBuyURL()
		{
			return MakeGoodsURL("/shop/buy_item.aspx");
		}

		public string GetReplenishmentURL()
		{
			return MakeGoodsURL("/shop/resupply.aspx");
		}

		public string GetGoodsExchangeOrderListURL()
		{
			return MakeGoodsURL(URLDefine.CONST_GOODS_EXCHANGE_ORDER_LIST_URL);
		}

		public string GetMysteryShopNoticeURL()
		{
			return MakeGoodsURL("/shop/notice.aspx");
		}

		public string GetChangeOrerStatusUrl()
		{
			return MakeGoodsURL("/shop/operateorder.aspx");
		}

		public string GetRefundUrl()
		{
			return MakeGoodsURL("/shop/refund_order.aspx");
		}

		public string GetCancleAlnonixUrl()
		{
			return MakeGoodsURL("/shop/cancel_pay.aspx");
		}

		public string GetShopUserQuotaURL()
		{
			return MakeGoodsURL("/shop/queryquota.aspx");
		}

		public string GetShopQuotaListURL()
		{
			return MakeGoodsURL("/shop/quota_list.aspx");
		}

		private string MakeGoodsURL(string baseURL)
		{
			if (!useHttps)
			{
				return $"{_urlGoodsServer.http.GetUrl()}{baseURL}";
			}
			return $"{_urlGoodsServer.https.GetUrl()}{baseURL}";
		}

		public string GetRechargeItemListUrl()
		{
			return MakeObdalixURL("/fish/recharge_item.aspx");
		}

		public string GetAlnonixOrderidUrl()
		{
			return MakeObdalixURL("/payorder.aspx");
		}

		public string GetAlnonixCallbackUrl()
		{
			return MakeObdalixURL("/applepay.aspx");
		}

		/// <summary>
		/// Index decides the server pair and useHttps the scheme within it. With index 2 and
		/// useHttps false, the third branch returns the _urlObdalixServer_1 http URL followed by
		/// the path.
		/// </summary>
		private string MakeObdalixURL(string baseURL)
		{
			if (_obdalixServerIndex == 1 && !useHttps)
			{
				return $"{_urlObdalixServer.http.GetUrl()}{baseURL}";
			}
			if (_obdalixServerIndex == 1)
			{
				return $"{_urlObdalixServer.https.GetUrl()}{baseURL}";
			}
			if (!useHttps)
			{
				return $"{_urlObdalixServer_1.http.GetUrl()}{baseURL}";
			}
			return $"{_urlObdalixServer_1.https.GetUrl()}{baseURL}";
		}

		public string GetReqRechargeFundListUrl()
		{
			return MakeObdalixURL("/fish/recharge_fund_list");
		}

		/// <summary>
		/// This path is built on the goods server, while GetReqRechargeFundListUrl uses the
		/// recharge server.
		/// </summary>
		public string GetReqReceiveRechargeRundUrl()
		{
			return MakeGoodsURL("/fish/receive_fund");
		}

		public string GetTrackEventUrl()
		{
			// Reads the setting on every call and bypasses UrlItem, so any scheme and port must
			// already be in the "TrackEventServer" value.
			return $"{ManagerBase<ConfigManager, IConfigManager>.Instance.getString("TrackEventServer", string.Empty)}{"/v1/operate/common"}";
		}

		public string GetHeadImageUrl()
		{
			// The format only copies the "UploadHeadImage" setting, read fresh each call; no path
			// is appended.
			return string.Format("{0}", ManagerBase<ConfigManager, IConfigManager>.Instance.getString("UploadHeadImage", string.Empty));
		}

		public string GetRegisterAccountVerifyCodeUrl()
		{
			// Port 18084 is fixed in code; the "GameServer" value is inserted unchanged before it.
			return string.Format("{0}:{1}/Registercode", ManagerBase<ConfigManager, IConfigManager>.Instance.getString("GameServer", string.Empty), 18084);
		}

		/// <summary>
		/// Same scheme switch as MakeGoodsURL, but over the account server items.
		/// </summary>
		private string MakeQueryAccountURL(string baseURL)
		{
			if (!useHttps)
			{
				return $"{_urlQueryAccountServer.http.GetUrl()}{baseURL}";
			}
			return $"{_urlQueryAccountServer.https.GetUrl()}{baseURL}";
		}

		public string GetQueryAccountUrl()
		{
			return MakeQueryAccountURL("/binhe/queryaccount.aspx");
		}

		public string GetLotteryListUrl()
		{
			// The exchange-ticket, third-party game and feedback endpoints below all resolve
			// against the goods server.
			return MakeGoodsURL("/v1/exchangeticket/getlist");
		}

		public string GetLotteryUrl()
		{
			return MakeGoodsURL("/v1/exchangeticket/exchange");
		}

		public string GetQueryFishingConditionUrl()
		{
			return MakeGoodsURL("/v1/third/query_fishing_condition");
		}

		public string GetFishingUrl()
		{
			return MakeGoodsURL("/v1/third/enter_fishing");
		}

		public string GetExtraGameListUrl()
		{
			return MakeGoodsURL("/v1/third/queryextragamelist");
		}

		public string EnterExtraGameUrl()
		{
			return MakeGoodsURL("/v1/third/enterextragame");
		}

		public string EnterExtraGamePreUrl()
		{
			return MakeGoodsURL("/v1/third/enterextragamepre");
		}

		public string GetReqSuggestNumberUrl()
		{
			return MakeGoodsURL("/bs/v1/suggestfeedback/getnumber");
		}

		public string GetReqSuggestSubmitUrl()
		{
			return MakeGoodsURL("/bs/v1/suggestfeedback/submit");
		}

		public string GetReqSuggestHistoryUrl()
		{
			return MakeGoodsURL("/bs/v1/suggestfeedback/history");
		}

		/// <summary>
		/// Address lookup and saving also use the goods server with .aspx paths.
		/// </summary>
		public string GetReqAddressUrl()
		{
			return MakeGoodsURL("/shop/queryaddress.aspx");
		}

		public string GetReqSaveAddressUrl()
		{
			return MakeGoodsURL("/shop/saveaddress.aspx");
		}
	}
}
