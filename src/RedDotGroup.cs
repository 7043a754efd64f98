/// <summary>
/// 红点分组的类型，属于同一分组的，组成一个树形的结构，然后选择至少一个进行显示
/// </summary>
public enum RedDotGroup
{
    /// <summary>
    /// Groups are explicit numbers with gaps; MessageBoard is 9999.
    /// </summary>
    Default = 0, // 默认，无分组
    Mail = 1, //邮件分组
    Activity = 2, //活动分组
    PrizePool = 5, //赢话费活动
    RechargeFund = 6, //基金活动
    MessageBoard = 9999
}
