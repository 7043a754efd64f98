/*
 * Holds client-side market and shop data. The DataMarket module keeps the selected goods type and
 * a single exchange-order page model, whose getter always returns the same list instance, so
 * callers edit it in place. The other classes are plain models. The diamond-exchange item and the
 * quota entry read their fields from LitJson JsonData, while the shipping-address, shop-quota and
 * quota-scale classes are filled through setters or public fields.
 */
using System.Collections.Generic;
using LitJson;
using QWData;
using QWLib;

namespace QWData
{
    public class DataMarket : DataModule<DataMarket>
    {
        /// <summary>
        /// Until a setter changes it, the selected type is Goods.
        /// </summary>
        public SelectedGoodsType SelectType { get; set; } = SelectedGoodsType.Goods;
        
        /// <summary>
        /// It is created once with the module and never replaced, so references taken from
        /// ExchangerOrderData stay current.
        /// </summary>
        private ExchangerOrderDataModel _exchangerOrderData = new ExchangerOrderDataModel();

        public ExchangerOrderDataModel ExchangerOrderData => _exchangerOrderData;
    }

    //钻石兑换物品信息
    class MarketDiamondItemModel
    {
        private int _exchangeId;
        private uint _rewardId;
        private int _costCoin;
        private int _costMoney;
        private int _discountFlag;
        private string _name;
        private uint _canbatch;

        public int exchangeId => _exchangeId;
        public uint rewardId => _rewardId;
        public int costCoin => _costCoin;
        public int costMoney => _costMoney;
        /// <summary>
        /// Only a discountFlag of exactly 1 shows the discount; 0, 2 or any other value hides it.
        /// </summary>
        public bool showDiscountFlag => _discountFlag == 1;
        public string name => _name;
        public uint canbatch => _canbatch;


        /// <summary>
        /// Returns false only for null data; otherwise every field is overwritten from its key in
        /// the JSON object.
        /// </summary>
        public bool Init(JsonData data)
        {
            if (data == null)
                return false;
            _exchangeId = data.GetInt("exchangeId");
            _rewardId = data.GetUInt("rewardId");
            _costCoin = data.GetInt("costCoin");
            _costMoney = data.GetInt("costMoney");
            _discountFlag = data.GetInt("discountFlag");
            _name = data.GetString("name");
            _canbatch = data.GetUInt("canbatch");
            return true;
        }
    }
    //交易所表格item信息
    public class ExchangerOrderDataModel
    {
        private List<ExchangeOrderInfo> _exchangeOrderList = new List<ExchangeOrderInfo>();
        /// <summary>
        /// Totalpages and PageIndex are plain uints with no checks, so nothing here keeps PageIndex
        /// below Totalpages.
        /// </summary>
        private uint _totalpages;
        private uint _pageIndex;
        public List<ExchangeOrderInfo> ExchangeOrderList => _exchangeOrderList;
        public uint Totalpages { get => _totalpages; set => _totalpages = value; }
        public uint PageIndex { get => _pageIndex; set => _pageIndex = value; }
    }
    public class DictQuotaInfoScale
    {
        public uint value;
        public uint point;

        /// <summary>
        /// Sets both value and point back to 0, so the object can be reused for another entry.
        /// </summary>
        public void ResetData()
        {
            value = 0;
            point = 0;
        }
    }
    /// <summary>
    /// 玩家完善的地址信息
    /// </summary>
    public class ShippingAddressInfo
    {
        /// <summary>
        /// IsNeedFillInAddressInfo is true only when all four fields are non-empty; a single null
        /// or empty field makes it false.
        /// </summary>
        private string _consignee;
        private string _mobile;
        private string _zipCode;
        private string _address;

        /// <summary>
        /// 完善信息没
        /// </summary>
        public bool IsNeedFillInAddressInfo => Consignee.IsNullOrEmpty() == false 
                                               && Mobile.IsNullOrEmpty() == false 
                                               && ZipCode.IsNullOrEmpty() == false 
                                               && Address.IsNullOrEmpty() == false;

        /// <summary>
        /// 收件人
        /// </summary>
        public string Consignee { get => _consignee; set => _consignee = value; }

        /// <summary>
        /// 收件人电话
        /// </summary>
        public string Mobile { get => _mobile; set => _mobile = value; }

        /// <summary>
        /// 邮递代码
        /// </summary>
        public string ZipCode { get => _zipCode; set => _zipCode = value; }

        /// <summary>
        /// 邮寄地址
        /// </summary>
        public string Address { get => _address; set => _address = value; }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void Clear()
        {
            // Empty strings count the same as null for IsNullOrEmpty, so after Clear
            // IsNeedFillInAddressInfo reads false.
            Consignee = string.Empty;
            Mobile = string.Empty;
            Address = string.Empty;
            ZipCode = string.Empty;
        }
    }
    public class ShopQuotaInfo
    {
        /// <summary>
        /// A plain holder: OwnQuota is not clamped to TotalQuota, and RefreshTime is stored as a
        /// string and not parsed here.
        /// </summary>
        private int totalQuota;
        private int ownQuota;
        private string refreshTime;
        private uint countDown;
        
        /// <summary>
        /// 限额周期配置总量
        /// </summary>
        public int TotalQuota { get => totalQuota; set => totalQuota = value; }
        
        /// <summary>
        /// 限额周期配置剩余量
        /// </summary>
        public int OwnQuota { get => ownQuota; set => ownQuota = value; }
        
        /// <summary>
        /// 刷新时刻
        /// </summary>
        public string RefreshTime { get => refreshTime; set => refreshTime = value; }
        
        /// <summary>
        /// 倒计时
        /// </summary>
        public uint CountDown { get => countDown; set => countDown = value; }
    }
    public class QuotaInfoModel
    {
        /// <summary>
        /// LeftQuota is separate from the three values the constructor reads, so it can change
        /// without rebuilding the object.
        /// </summary>
        private uint vip;
        private int todayQuota;
        private int vipQuota;
        private int leftQuota; //实时剩余额度

        public uint VIP { get => vip; set => vip = value; }
        public int TodayQuota { get => todayQuota; set => todayQuota = value; }
        public int VipQuota { get => vipQuota; set => vipQuota = value; }
        public int LeftQuota { get => leftQuota; set => leftQuota = value; }

        /// <summary>
        /// One entry of the quota_list reply's quota array.
        /// </summary>
        public QuotaInfoModel(JsonData data)
        {
            // Only vip, todayQuota and vipQuota are read from data; leftQuota keeps its default of
            // 0 until LeftQuota is assigned.
            vip = data.GetUInt("vip");
            todayQuota = data.GetInt("todayQuota");
            vipQuota = data.GetInt("vipQuota");
        }
    }
}
