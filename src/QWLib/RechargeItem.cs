/*
 * Holds one recharge option in public fields set by the constructor. When the caller leaves them
 * out, the product name defaults to an empty string and the price to zero.
 */
using LitJson;
using UnityEngine;
using QWData;

namespace QWLib
{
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

        public RechargeItem(uint id, RechargeType type, int alnonixFrom, string productName = "", int price = 0)
        {
            this.id = id;
            this.type = type;
            this.alnonixFrom = alnonixFrom;
            this.productName = productName;
            this.price = price;
        }
    }

}
