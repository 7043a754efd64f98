/// <summary>
/// Event keys for shop quota replies, both per user and as a list.
/// </summary>
public enum Event_Market
{
    ShopUserQuota,
    ShopQuotaList
}
