/// <summary>
/// 3 means the activity has ended, while 4 means it was taken down from the back end.
/// </summary>
public enum OpActivityStatusType
{
    NoShelf = 0, // 未上架
    Shelf = 1, // 已上架
    OnActivity = 2, // 正在进行
    ActivityEnds = 3, // 活动已结束
    EndShelf=4, //后台已经下架
}
