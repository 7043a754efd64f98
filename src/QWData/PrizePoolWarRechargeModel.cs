/*
 * Holds one recharge option as public fields: identifier, name, integer price and position.
 */
namespace QWData
{
    public class PrizePoolWarRechargeModel
    {
        public uint rechargeId;
        public string name;
        public int price;
        public int position;
    }


}
