/// <summary>
/// Feedback (bug report) events.
/// </summary>
public enum Event_Bug
{
    OnRecvSuggestSubmit,
    OnRecvSuggestHistory,
    OnRecvSuggestNumber,
    ShowMyNote,
}
