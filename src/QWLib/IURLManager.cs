/*
 * Supplies endpoint URLs for the mall, recharge, recharge funds, event tracking, head images,
 * registration codes, account queries, lottery, fishing ground changes, extra games, customer
 * service and address info, along with an https flag.
 */
using UnityEngine;

namespace QWLib
{
	public interface IURLManager
	{
		/// <summary>
		/// Get-only flag for whether https is used.
		/// </summary>
		bool useHttps {
			get;
		}

        //商城
        //1.获取商品列表
        string GetGoodsListURL();

        //2.获取商品描述信息
        string GetGoodsDescURL();

        //3.兑换预检查
        string GetGoodsExchangeCheckURL();

        //4.商品兑换
        string GetGoodsBuyURL();

        //5发起补货提醒
        string GetReplenishmentURL();
        //6兑换订单列表查询
        string GetGoodsExchangeOrderListURL();
        //获取神秘商店通告
        string GetMysteryShopNoticeURL();
        //取消兑换订单结果
        string GetCancleAlnonixUrl();
        //查询购买与兑换次数
        string GetShopUserQuotaURL();
        //查询限量商品购买次数清单
        string GetShopQuotaListURL();


        //充值
		//请求充值列表
		string GetRechargeItemListUrl();
		
		//请求图子订单号
		string GetAlnonixOrderidUrl();
		
		//充值完成后通知服务器
		string GetAlnonixCallbackUrl();

		//充值返还基金
		//请求充值返还（基金）列表
		string GetReqRechargeFundListUrl();
		//请求领取充值返还（基金）
		string GetReqReceiveRechargeRundUrl();
        //订单状态修正接口
        string GetChangeOrerStatusUrl();
        /// <summary>
        /// Refund endpoint, listed next to the order status correction endpoint.
        /// </summary>
        string GetRefundUrl();


        //打点
		string GetTrackEventUrl();


        //获取头像
		string GetHeadImageUrl();

        //请求验证码--注册专用
        string GetRegisterAccountVerifyCodeUrl();


        //查询账号存在
        string GetQueryAccountUrl();

        //暂时先链接在这里
        void SwitchRechargeIndex();

        //抽乐豆
        string GetLotteryListUrl();
        /// <summary>
        /// Lottery action endpoint, separate from the list endpoint above.
        /// </summary>
        string GetLotteryUrl();


        //捕鱼-渔场优化
        //请求渔场参与借口
        string GetQueryFishingConditionUrl();
        //请求更换渔场
        string GetFishingUrl();

        //额外游戏获取游戏列表，和进入游戏，查询余额，转账
        string GetExtraGameListUrl();
        /// <summary>
        /// Endpoint for entering an extra game.
        /// </summary>
        string EnterExtraGameUrl();
        /// <summary>
        /// Separate pre-entry endpoint for extra games.
        /// </summary>
        string EnterExtraGamePreUrl();

        #region 客服
        //请求客服问题序号
        string GetReqSuggestNumberUrl();
        //提交客服
        string GetReqSuggestSubmitUrl();
        /// <summary>
        /// History endpoint for customer service submissions.
        /// </summary>
        string GetReqSuggestHistoryUrl();
        #endregion

        #region 完善信息
        /// <summary>
        /// Address fetch endpoint.
        /// </summary>
        string GetReqAddressUrl();
        /// <summary>
        /// Address save endpoint.
        /// </summary>
        string GetReqSaveAddressUrl();
        #endregion
    }
}
