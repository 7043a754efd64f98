/// <summary>
/// Holds string constants that name atlas resource paths, each a slash-separated path under
/// "Atlas/". Being const, each value is copied into calling code at compile time, so changing one
/// means rebuilding its callers. CONST_SHOP_PATH and CONST_TORPEDO_PATH hold the same path, so both
/// name one atlas.
/// </summary>
public class AtlasPathDefine
{
    public const string CONST_COMMON2_PATH = "Atlas/Common/Common2";
    public const string CONST_HEAD_ICON_PATY = "Atlas/AccountInfo/AccountInfo";
    public const string CONST_VIP_PACKAGE_ICON_PATH = "Atlas/VipPackage/VipPackage";
    public const string CONST_ACTIVITY_PATH = "Atlas/Activity/Activity";
    public const string CONST_VIP_ROOM_PATH = "Atlas/VipRoom/VipRoom";
    public const string CONST_SHOP_PATH = "Atlas/Shop/Shop";
    public const string CONST_TORPEDO_PATH = "Atlas/Shop/Shop";
    public const string CONST_GAME2_PATH = "Atlas/GameScene/Game2";
    public const string CONST_GUN_PATH = "Atlas/GameScene/Gun";
    public const string CONST_TASK_FISH = "Atlas/TaskFish/TaskFish";
    public const string CONST_BO_CAKE_PATH = "Atlas/BoCake/BoCake";
    public const string CONST_TURNTABLE_PATH = "Atlas/Guessing/Guessing";
    public const string CONST_PRIZE_POOL_WARE_PATH = "Atlas/PrizePoolWar/PrizePoolWar";
    public const string CONST_GOD_OF_WEALTH_PATH = "Atlas/GodOfWealthNum/GodOfWealthNum";
    public const string CONST_PIRATE_SHIP_COLOR_PATH = "Atlas/PirateTreasureShip/Fish_306Icom";
}
