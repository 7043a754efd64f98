/// <summary>
/// Values 12 and 13 are skipped, so CardShip is 14.
/// </summary>
public enum FishType
{
    None = 0,//无
    Normal = 1,
    Group = 2,
    TypeBomb = 3,
    FreezenBomb = 4,
    Card = 5,
    Fullscreen = 6,
    Chest = 7,
    Guessing = 8,//盲猜鱼
    RedBag = 9,//大红包
    Boat = 10,//大船
    GodOfWealth = 11,//财神
    CardShip = 14,//资源船
    TreasureShip = 15//宝箱船
}
