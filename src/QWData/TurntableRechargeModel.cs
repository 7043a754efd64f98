namespace QWData
{
    /// <summary>
    /// The recharge offer that unlocks the paid login turntable.
    /// </summary>
    public class TurntableRechargeModel
    {
        public uint rechargeId;
        public string name;
        public int price;
        public int position;
    }
}
