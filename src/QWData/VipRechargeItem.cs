/*
 * Holds one recharge product read from JSON. CreateItem builds an instance and lets Init copy each
 * JSON key into a field, and it returns null when the product type is not recognized. The two
 * static comparers sort lists of items in ascending order, by position or by price.
 */
using UnityEngine;
using LitJson;
using static QWLib.Utility;

namespace QWData
{
    public class VipRechargeItem
    {
        public int rechargeId;//商品id
        public string name;//名称
        public int nameKey;
        public int position;//位置序列
        public string icon;//图标名称
        public VipRechargeType type;//类型
        public int status;//状态1未拥有2已拥有
        public int price;//价格
        public int money;//获得钻石数（策划那边序列里也有）
        public string giftDaily;//每日礼包
        public int vip;//vip(给客户端用来显示vip等级满足多少可以购买)
        public string productId;//平台id
        public string giftExtra;//单次赠送物品
        public string discount;//优惠内容--手动填写
        public int buyNum;//可购买数
        public int boughtNum;
        public string field1;
        public string field2;
        public string field3;
        public int field2Key;
        public int itemTypeId;
        public int totalValue;//累计价值
        public string rebate;//购买礼
        public int unitPrice;
        /// <summary>
        /// Comparison for List.Sort that orders items by ascending position. Positions 2 and 5
        /// return -1, so the item at 2 comes first. Equal positions return 0, and because List.Sort
        /// is not stable, tied items may end up in any order.
        /// </summary>
        public static int SortByPos(VipRechargeItem a, VipRechargeItem b)
        {
            if (a.position == b.position)
            {
                return 0;
            }
            if (a.position < b.position)
            {
                return -1;
            }
            else
            {

                return 1;
            }
        }
        /// <summary>
        /// Uses the same three-way compare as SortByPos, but on price, so cheaper items sort first.
        /// </summary>
        public static int SortByPrice(VipRechargeItem a, VipRechargeItem b)
        {
            if (a.price == b.price)
            {
                return 0;
            }
            if (a.price < b.price)
            {
                return -1;
            }
            else
            {

                return 1;
            }
        }
        /// <summary>
        /// Callers must check for null, because an item is returned only when Init accepts the
        /// JSON.
        /// </summary>
        public static VipRechargeItem CreateItem(JsonData data)
        {
            VipRechargeItem item = new VipRechargeItem();
            if (!item.Init(data))
            {
                return null;
            }
            return item;

        }

        bool Init(JsonData data)
        {
            // The type is read first so that a value EnumTool.GetEnumValue resolves to None, which
            // is also the fallback passed to it, rejects the record before any other field is
            // filled.
            type = EnumTool.GetEnumValue<VipRechargeType>(data.GetInt("type"), VipRechargeType.None);
            if (type == VipRechargeType.None)
                return false;
            rechargeId = data.GetInt("recharge_id");
            name = data.GetString("name");
            nameKey = data.GetInt("name_key");
            position = data.GetInt("pos");
            icon = data.GetString("icon");
            // JSON keys and field names differ here: status comes from "label", price from "rmb",
            // totalValue from "rmb_worth" and position from "pos".
            status = data.GetInt("label");
            price = data.GetInt("rmb");
            money = data.GetInt("money");
            giftDaily = data.GetString("gift_daily");
            vip = data.GetInt("vip");
            giftExtra = data.GetString("gift_extra");
            discount = data.GetString("discount");
            buyNum = data.GetInt("buy_num");
            field1 = data.GetString("Field1");
            field2 = data.GetString("Field2");
            field3 = data.GetString("Field3");
            field2Key = data.GetInt("Field2_Key");
            boughtNum = data.GetInt("bought_num");
            itemTypeId = data.GetInt("item_typeid");
            totalValue = data.GetInt("rmb_worth");
            unitPrice = data.GetInt("unit_price");
            return true;
            
        }
    }

    
}
