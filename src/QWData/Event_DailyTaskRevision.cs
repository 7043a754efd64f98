namespace QWData
{
    /// <summary>
    /// Daily task events: detail and draw replies, and the reward text once it has loaded.
    /// </summary>
    public enum Event_DailyTaskRevision
    {
        RecvOpActiDetial,
        RecvOpActiDo,
        RecvRewardDec,
    }
}
