/*
 * Plain data types for the shop. GoodsModel is filled from one JSON entry. ExchangeGoods and
 * ExchangeOrderInfo carry the fields of an exchange request and its order. A family of result
 * types derives from MysteryShopResult, which holds the HTTP outcome and an error message, and
 * each subclass adds fields for its own request. ExchangeRechargeResult stands apart from that
 * family.
 */
using QWLib;
using LitJson;

namespace QWData
{
    public class GoodsModel
    {

        public string itemId;       // 商品编号
        public string itemName;     // 商品名称
        public int itemType;        // 商品类型
        public int goodsStyle;      // 商品类型 [1:钻石 ; 2:图腾 ; 3:实物 ; 4:快速补给包 ; 5:图腾兑换钻石]
        /// <summary>
        /// Price and discount are kept as the server's strings, so any arithmetic on them needs
        /// parsing first.
        /// </summary>
        public string price;        // 价格
        public string discount;     // 折扣
        /// <summary>
        /// Only the long type is fixed here; the time unit comes from the server's values.
        /// </summary>
        public long startTime;      // 商品显示开始时间
        public long endTime;        // 商品显示结束时间
        public int amount;          // 数量
        public int status;          // 限购状态 [0:不限状态;1:限时抢购;2:限量抢购;3:限时限量抢购;4:按次数折现限购(补给包);5:补给镐包]
        public int postion;         // 序列
        public string url;          // 图片下载链接
        public string description;  // 商品描述
        public int score;           // 剩余数量
        public int sotckQuantity;   // 限量总数量
        public int vipDiscount;     // 会员搞折点数
        public int realCoin;        // 实际获取图腾数量
        public int quota;           // 补给包购买额度
        public long resupplyStartTime;     // 秒杀开始时间、 补给镐包重置开始时间
        public long resupplyTime;          // 补给镐包重置间隔（秒）
        public int costRmb;                // 补给镐包重置需付费（话费券）
        public int rechargeID;             // 补给镐每日续充值编号id

        /// <summary>
        /// One entry of the shop_list reply's shoplist; the keys are the field names.
        /// </summary>
        public GoodsModel(JsonData data)
        {
            // Each field is read by a key spelled exactly like the field, including "postion" and
            // "sotckQuantity". Renaming a field does not change its key, but a key must still
            // match the server's spelling to be read.
            itemId = data.GetString("itemId");
            itemName = data.GetString("itemName");
            itemType = data.GetInt("itemType");
            goodsStyle = data.GetInt("goodsStyle");
            price = data.GetString("price");
            discount = data.GetString("discount");
            startTime = data.GetLong("startTime");
            endTime = data.GetLong("endTime");
            amount = data.GetInt("amount");
            status = data.GetInt("status");
            postion = data.GetInt("postion");
            url = data.GetString("url");
            description = data.GetString("description");
            score = data.GetInt("score");
            sotckQuantity = data.GetInt("sotckQuantity");
            vipDiscount = data.GetInt("vipDiscount");
            realCoin = data.GetInt("realCoin");
            quota = data.GetInt("quota");
            resupplyStartTime = data.GetLong("resupplyStartTime");
            resupplyTime = data.GetLong("resupplyTime");
            costRmb = data.GetInt("costRmb");
            rechargeID = data.GetInt("rechargeID");
        }
    }

    public class ExchangeGoods
    {
        public string itemId;                 // 道具ID 
        /// <summary>
        /// Unsigned, so a quantity can never be negative here.
        /// </summary>
        public uint num;                    // 数量
        public string mobile;                 // 收件人号码
        public string verifyCode;             // 短信验证码
        public string consignee;              // 收件人姓名
        public string postalCode;             // 邮编
        public string address;                // 地址   
    }

    public class ExchangeOrderInfo
    {
        public uint orderId;            // 订单编号，大于0代表成功
        public string orderName;        // 订单名称
        public string orderTime;        // 下订单时间
        public string orderStatus;      // 订单状态
        /// <summary>
        /// The ticket, rmb and rechargeId fields have no description and are set by code outside
        /// these types.
        /// </summary>
        public int ticket;
        public int rmb;
        public uint rechargeId;
    }

    public class MysteryShopResult
    {
        /// <summary>
        /// Stores the HttpResult as it was set, so a subclass can report a transport failure
        /// alongside its own fields.
        /// </summary>
        private HttpResult httpResult;
        private string errorMsg;

        public HttpResult HttpResult
        {
            get { return httpResult; }
            set { httpResult = value; }
        }

        public string ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }
    }

    public class GoodsListResult : MysteryShopResult
    {
        /// <summary>
        /// Records which goods style the list reply belongs to, so the receiver can tell replies
        /// for different styles apart.
        /// </summary>
        private GoodsStyle curGoodsStyle;

        public GoodsStyle CurGoodsStyle
        {
            get { return curGoodsStyle; }
            set { curGoodsStyle = value; }
        }
    }

    public class GoodsDescriptionResult : MysteryShopResult
    {
        /// <summary>
        /// Goods ids are uint here but strings in GoodsModel.itemId, so a conversion is needed when
        /// matching the two.
        /// </summary>
        private uint goodsId;
        private string goodsDescription;
        private int goodsScore;
        private string goodsName;

        public uint GoodsId
        {
            get { return goodsId; }
            set { goodsId = value; }
        }

        public string GoodsDescription
        {
            get { return goodsDescription; }
            set { goodsDescription = value; }
        }

        public int GoodsScore
        {
            get { return goodsScore; }
            set { goodsScore = value; }
        }

        public string GoodsName
        {
            get { return goodsName; }
            set { goodsName = value; }
        }
    }

    public class ReplenishmentResult : MysteryShopResult
    {
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other string fields in these
        /// result types.
        /// </summary>
        private string description = "";
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
    }

    public class GoodExchangeResult : MysteryShopResult
    {
        /// <summary>
        /// Unlike the other result types, this class exposes public fields instead of properties.
        /// </summary>
        public bool NeedAlnonix;
        public int lottery;

        public uint rechargeId;
        /// <summary>
        /// 钻石兑换图腾记录分配额度的表格里面的编号, 玩家可见
        /// </summary>
        public int exchangeId;

        public int rmb;
    }

    /// <summary>
    /// Does not derive from MysteryShopResult, so it carries no HttpResult or error message.
    /// </summary>
    public class ExchangeRechargeResult
    {
        public uint uin;        // 用户id

        public uint exchangeId;

        public uint itemId;     // 兑换id

        public uint rmb;        // 扣费数额(话费个数)

        public uint rechargeId; // 充值编号
    }
}
