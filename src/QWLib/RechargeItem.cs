using LitJson;
using UnityEngine;
using QWData;

namespace QWLib
{
    /// <summary>
    /// 充值类型
    /// </summary>
    public enum RechargeType
    {
        //旧充值类型
        //移动计费
        [CharactersAttirbute("移动计费")]
        MOBILE_BILLING,

        //联通计费
        [CharactersAttirbute("联通计费")]
        UNICOM_BILLING,

        //电信计费
        [CharactersAttirbute("电信计费")]
        TELECOMM_BILLING,

        [CharactersAttirbute("支付宝")]
        CHINA_ALIPAY,

        [CharactersAttirbute("兔子消")]
        TUZIYIN,

        MAX
    }

    /// <summary>
    /// 充值项
    /// </summary>
    public class RechargeItem
    {
        public uint id;
        public int alnonixFrom;
        public RechargeType type;
        public string productName;
        public int price;
    }

}
