/*
 * Holds the state of one purchase order and converts between it and the order server. init fills
 * price and name from a RechargeItem, or from the VIP recharge table when the item has no price.
 * getOrderidUrl turns those fields into a GET URL. parseOrderid reads the server's JSON reply into
 * orderid, productId and Appextend, and through parseExtend into sign, webUrl and isWebMode,
 * mapping failure codes to localized text with GetErrMsg. The status property records when it last
 * changed, so isTimeOut can measure how long the item has stayed in one state.
 */
using System;
using System.Text;

using LitJson;
using QWData;
using static QWLib.Utility;
using QWLib;

public class AlnonixItem
{
    /// <summary>
    /// Stages of a purchase; assigning any of them through the status property restamps
    /// _statusTime.
    /// </summary>
    public enum STATUS
    {
        Idle,
        Init,
        GetOrder,
        CallSdk,
        CallServer,
        Succ,
        Error,
        TimeOut,
        Canecel,
    }

    /// <summary>
    /// Negative Result codes the order server can return; GetErrMsg maps each to its own text id,
    /// and any other code falls to the default message.
    /// </summary>
    private enum alnonixErrCode
    {
        FORBID_30 = -100,
        FORBID_120 = -101,
        FORBID_3_ONE_DAY = -102,
        FORBID_NOT_ALLOW_IG = -103,
        FORBID_ALLOW_ONE_TIME = -104,
        FORBID_NOT_ALLOW = -105,
        FORBID_ONE_DAT_200 = -106,
        FORBID_TOO_MANY_DEVICE = -107,
        FORBID_TOO_MANY_USER = -108
    }

    STATUS _status;

    /// <summary>
    /// Ticks from DateTime.Now at the last status assignment; stays 0 until status is first set.
    /// </summary>
    long _statusTime;

    /// <summary>
    /// 当前充值档次ID
    /// </summary>
    public int rechargeId;

    /// <summary>
    /// 当前订单ID
    /// </summary>
    public string orderid;

    /// <summary>
    /// 当前充值档次价格
    /// </summary>
    int _price;
    /// <summary>
    /// 产品名称
    /// </summary>
    public string name;

    /// <summary>
    /// 充值产品描述
    /// </summary>
    public string description;
    
    /// <summary>
    /// 类型
    /// </summary>
    public RechargeType type;

    public int sdkPrice;

    public string itemId;

    public string productId;

    public int result;

    public int sdkType;

    public string currencyType;

    public string orderIdInfo;

    int alnonixFrom;

    public string webUrl;

    /// <summary>
    /// 充值方式
    /// </summary>
    public bool isWebMode;

    /// <summary>
    /// appid
    /// </summary>
    public string appId;

    public string sign;

    public string Appextend;

    /// <summary>
    /// 状态
    /// </summary>
    public STATUS status
    {
        get { return _status; }
        set 
        {
            _status = value;
            _statusTime = DateTime.Now.Ticks;
        }
    }

    public int price
    {
        get { return _price; }
    }

    public int AlnonixFrom
    {
        get { return alnonixFrom; }
    }
    public void Release()
    {

    }

    /// <summary>
    /// Builds the order-id request from the caller's base URL, device and channel data from
    /// ClientInfo, and this item's fields, so init must run first or amount, rechargeid and payfrom
    /// are sent as 0. extend carries cpId and the channel joined by a slash, e.g. cpId 7 and
    /// channel 3 give "7/3".
    /// </summary>
    public string getOrderidUrl(string server)
    {
        HttpGetMode url = new HttpGetMode(server,string.Empty);
        url.AddCommonParam();
        url.AddParam("deviceid", Singleton<ClientInfo>.Instance.deviceId);
        url.AddParam("amount", price.ToString());
        url.AddParam("rechargeid", rechargeId.ToString());
        url.AddParam("payfrom", alnonixFrom.ToString());
        url.AddParam("sdkChannelId", Singleton<ClientInfo>.Instance.alnonixChannel.ToString());
        url.AddParam("payChannel", Singleton<ClientInfo>.Instance.alnonixChannelName);
        string channel = string.Format("{0}/{1}", Singleton<ClientInfo>.Instance.cpId, Singleton<ClientInfo>.Instance.alnonixChannel);
        url.AddParam("extendtype", "0");
        url.AddParam("extend", channel);

        return url.GetUrl();
    }

    /// <summary>
    /// Returns false only when the item has no price and no VIP recharge entry exists for its id;
    /// rechargeId, type and alnonixFrom are copied first, so they are set even then.
    /// </summary>
    public bool init(RechargeItem rechargeItem)
    {
        //获取兔子档次ID
        rechargeId = (int)rechargeItem.id;
        type = rechargeItem.type;
        alnonixFrom = rechargeItem.alnonixFrom;

        // A nonzero price comes straight from the item; price 0 means both price and name are
        // taken from the VIP recharge table keyed by rechargeId.
        if (!Extension.IsNullOrDestroyed(rechargeItem) && rechargeItem.price != 0)
        {
            _price = rechargeItem.price;
            name = rechargeItem.productName;
        }
        else
        {
            VipRechargeItem vipRechargeItem = ManagerBase<VipRechargeManager, IVipRechargeManager>.Instance.getVipRechargeItem(rechargeId);
            if (vipRechargeItem == null)
            {
                return false;
            }
            _price = vipRechargeItem.price;
            name = vipRechargeItem.name;
        }

        return true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="data">引导获取兔子返回值</param>
    /// <returns>是否取值成功</returns>
    public bool parseOrderid(string data,out string errorMsg)
    {
        // Default failure text, left in place for an empty orderid or an exception; only a Result
        // other than "0" replaces it.
        errorMsg = LanguageManager.getValueEx(10030022);
        try
        {
            // The raw reply is kept even when parsing fails.
            orderIdInfo = data;
            string retCode = string.Empty;
            JsonData root = data.ToJsonData();
            retCode = root.GetString("Result");

            // Success needs Result to be exactly "0" and a non-empty orderid; whatever parseExtend
            // returns does not change the result.
            if (!string.IsNullOrEmpty(retCode) && retCode.Equals("0"))
            {
                orderid = root.GetString("orderid");
                if (string.IsNullOrEmpty(orderid))
                {
                    return false;
                }
                Appextend = root.GetString("extend");
                productId = root.GetString("Wareid");
                parseExtend(root);
                return true;
            }
            else
            {
                int code;
                // A non-numeric Result leaves code at 0, which reaches the default text; e.g.
                // Result "-107" becomes FORBID_TOO_MANY_DEVICE and text 10030018.
                int.TryParse(retCode, out code);
                errorMsg = GetErrMsg(code);
                return false;               
            }
        }
        catch (Exception e)
        {
            QWDebug.Error("parseOrderid Error:{0} {1}", data, e.Message);
        }
        return false;
    }

    /// <summary>
    /// 充值方式，支付方式
    /// {
    /// extend = {
    /// data_id = 2[支付宝]
    /// sign = xxxxxx
    /// url = xxxxxxx;
    /// },
    /// }
    /// </summary>
    bool parseExtend(JsonData root)
    {
        // Reset first so a reply without a usable extend leaves the item out of web mode.
        isWebMode = false;
        if(Extension.IsNullOrDestroyed(root))
        {
            return false;
        }
        JsonData extend = root.GetJsonData("extend");
        if(Extension.IsNullOrDestroyed(extend))
        {
            return false;               
        }
        sign = extend.GetString("sign");
        webUrl = extend.GetString("url");

        // Web mode is chosen only for data_id "2" with a non-empty url; any other data_id returns
        // false with isWebMode false, though sign and webUrl stay assigned.
        string type = extend.GetString("data_id");
        if(type.Equals("2"))//支付宝
        {
            if (string.IsNullOrEmpty(webUrl))
            {
                return false;
            }
            isWebMode = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares the time since the last status change, as computed by DateTimeTool.TimePassed,
    /// against the limit; an equal value is not a timeout.
    /// </summary>
    public bool isTimeOut(float time)
    {
        float passed = DateTimeTool.TimePassed(_statusTime);
        return passed > time;
    }


    /// <summary>
    /// Casting the raw code to the enum sends unknown values, including 0 from a failed parse, to
    /// the default branch and text 10030022, the same text parseOrderid starts with.
    /// </summary>
    private string GetErrMsg(int code)
    {
        string ret;
        alnonixErrCode errCode = (alnonixErrCode)code;
        switch (errCode)
        {
            case alnonixErrCode.FORBID_30:
                ret = LanguageManager.getValueEx(10030011);
                break;
            case alnonixErrCode.FORBID_120:
                ret = LanguageManager.getValueEx(10030012);
                break;
            case alnonixErrCode.FORBID_3_ONE_DAY:
                ret = LanguageManager.getValueEx(10030013);
                break;
            case alnonixErrCode.FORBID_NOT_ALLOW_IG:
                ret = LanguageManager.getValueEx(10030014);
                break;
            case alnonixErrCode.FORBID_ALLOW_ONE_TIME:
                ret = LanguageManager.getValueEx(10030015);
                break;
            case alnonixErrCode.FORBID_NOT_ALLOW:
                ret = LanguageManager.getValueEx(10030016);
                break;
            case alnonixErrCode.FORBID_ONE_DAT_200:
                ret = LanguageManager.getValueEx(10030017);
                break;
            case alnonixErrCode.FORBID_TOO_MANY_DEVICE:
                ret = LanguageManager.getValueEx(10030018);
                break;
            case alnonixErrCode.FORBID_TOO_MANY_USER:
                ret = LanguageManager.getValueEx(10030019);
                break;
            default:
                ret = LanguageManager.getValueEx(10030022);
                break;
        }
        return ret;
    }
}
