/// <summary>
/// Shop page MarketWindow opens on; the values are those of MarketWindow.ShopType, which the
/// window casts its parameter to (Diamond the diamond shop, Coupon the prize-ticket shop).
/// </summary>
public enum DiamondType
{
    Diamond = 1,
    Coupon = 2,
}
