/// <summary>
/// The single event key raised when rank detail data is received.
/// </summary>
public enum Event_RankV2
{
    RecvRankDetial,
}
