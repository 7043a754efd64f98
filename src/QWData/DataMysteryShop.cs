/*
 * Holds the shop's client-side data: exchange scale, hot and normal goods lists, an accelerate
 * order id, the shipping address and quota information. Each getter returns the single instance
 * created with the module, so callers fill or clear these objects in place rather than replacing
 * them. Login clears only the shipping address, after the base module's own login handling.
 */
using System.Collections.Generic;

namespace QWData
{
    public class DataMysteryShop : DataModule<DataMysteryShop>
    {
        private DictQuotaInfoScale _exchangeScale = new DictQuotaInfoScale();
        private List<GoodsModel> hotGoodsList = new List<GoodsModel>();
        private List<GoodsModel> normalGoodsList = new List<GoodsModel>();
        /// <summary>
        /// Starts as an empty string and is the only field here that can be replaced from outside.
        /// </summary>
        private string accelerateOrderId = "";
        private ShippingAddressInfo _shippingAddressInfo = new ShippingAddressInfo();
        private ShopQuotaInfo _shopQuotaInfo = new ShopQuotaInfo();
        private List<QuotaInfoModel> _quotaInfoList = new List<QuotaInfoModel>();
        public DictQuotaInfoScale ExchangeScale => _exchangeScale;

        public List<GoodsModel> HotGoodsList => hotGoodsList;

        public List<GoodsModel> NormalGoodsList => normalGoodsList;

        public string AccelerateOrderId
        {
            get { return accelerateOrderId; }
            set { accelerateOrderId = value; }
        }

        public ShippingAddressInfo ShippingAddress => _shippingAddressInfo;
        public ShopQuotaInfo ShopQuota => _shopQuotaInfo;
        public List<QuotaInfoModel> QuotoInfoList => _quotaInfoList;
        public override void OnLogin()
        {
            base.OnLogin();
            // Runs after base.OnLogin(), so the address is cleared whatever the base class does at
            // login.
            _shippingAddressInfo.Clear();
        }
    }
}
