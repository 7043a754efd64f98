/// <summary>
/// Gathers server endpoint paths, each starting with a slash and grouped by leading segment, plus a
/// block of bare key strings; with no methods, all behaviour lies in the callers that combine them.
/// </summary>
public static class URLDefine
{
    /// <summary>
    /// Unlike every other member, this is a static field rather than a const, so it can be
    /// reassigned at run time and callers read its current value instead of a copy compiled into
    /// their own code.
    /// </summary>
    public static string CONST_GOODS_EXCHANGE_ORDER_LIST_URL = "/shop/queryorder.aspx";
    public const string CONST_GOODS_LIST_URL = "/shop/shop_list.aspx";
    public const string CONST_GOODS_DESC_URL = "/shop/item_desc.aspx";
    public const string CONST_GOODS_EXCHANGE_CHECK_URL = "/shop/exchange_check.aspx";
    public const string CONST_GOODS_BUY_URL = "/shop/buy_item.aspx";
    public const string CONST_GOODS_REPLENISHMENT_URL = "/shop/resupply.aspx";

    public const string CONST_MYSTERY_SHOP_NOTICE_URL = "/shop/notice.aspx";

    public const string CONST_SHOP_USER_QUOTA = "/shop/queryquota.aspx";
    public const string CONST_SHOP_QUOTA_LIST = "/shop/quota_list.aspx";

    /// <summary>
    /// The /v1/ paths carry no .aspx suffix, so no single suffix rule builds every path; each is
    /// used exactly as written.
    /// </summary>
    public const string CONST_LOTTERY_LIST_URL = "/v1/exchangeticket/getlist";
    public const string CONST_LOTTERY_URL = "/v1/exchangeticket/exchange";

    public const string CONST_QUERY_FISHING_CONDITION_URL = "/v1/third/query_fishing_condition";
    public const string CONST_GET_FISHING_URL = "/v1/third/enter_fishing";

    public const string CONST_RECHARGE_ITEM_LIST_URL = "/fish/recharge_item.aspx";
    public const string CONST_ALNONIX_GETORDERID_URL = "/payorder.aspx";
    public const string CONST_ALNONIX_CALLBACK_URL = "/applepay.aspx";

    public const string CONST_RECHARGE_FUND_LIST_URL = "/fish/recharge_fund_list";
    public const string CONST_RECEIVE_RECHARGE_FUND_URL = "/fish/receive_fund";

    public const string CONST_CHANGE_ORDER_STATUS_URL = "/shop/operateorder.aspx";

    public const string CONST_REFUND_ORDER_URL = "/shop/refund_order.aspx";
    public const string CONST_CANCEL_ALNONIX_URL = "/shop/cancel_pay.aspx";

    /// <summary>
    /// None of the strings in this block begin with a slash, so they are not paths; the first is a
    /// key value and the rest are short lower-case names.
    /// </summary>
    public const string CONST_MD5_KEY = "YOUR_SIGN_KEY";
    public const string CONST_KEY_STR_UIN = "uin";
    public const string CONST_KEY_STR_SOURCE = "source";
    public const string CONST_KEY_STR_CHANNEL = "channel";
    public const string CONST_KEY_STR_VERSION = "version";
    public const string CONST_KEY_STR_LANGUAGE = "language";
    public const string CONST_KEY_STR_MD5 = "md5";
    public const string CONST_KEY_STR_SIGN = "sign";
    public const string CONST_KEY_STR_UITYPE = "ui_type";
    public const string CONST_KEY_STR_GAME_VERSION = "game_version";

    public const string CONST_QUERY_ACCOUNT = "/evnonor/queryaccount.aspx";

    /// <summary>
    /// Feedback paths sit under a two-segment /bs/v1/ prefix, one level deeper than the other
    /// versioned paths.
    /// </summary>
    public const string CONST_SUGGEST_NUMBER="/bs/v1/suggestfeedback/getnumber";
    public const string CONST_SUGGEST_SUBMIT = "/bs/v1/suggestfeedback/submit";
    public const string CONST_SUGGEST_HISTORY = "/bs/v1/suggestfeedback/history";


    public const string CONST_QUERY_ADDRESS = "/shop/queryaddress.aspx";
    public const string CONST_SAVE_ADDRESS = "/shop/saveaddress.aspx";


    public const string CONST_EXTRA_GAME_LIST = "/v1/third/queryextragamelist";
    public const string CONST_ENTER_EXTRA_GAME = "/v1/third/enterextragame";
    /// <summary>
    /// This differs from the previous path only by its trailing pre, so the two are easy to swap by
    /// mistake.
    /// </summary>
    public const string CONST_ENTER_EXTRA_GAME_PRE = "/v1/third/enterextragamepre";
}
