/// <summary>
/// Event keys for drift bottle responses, queries, page refreshes and opening.
/// </summary>
public enum Event_DriftBottle
{
    CONDITION_RESPONSE,
    MAKE_RESPONSE,
    ID_QUERY,
    OPEN_RESPONSE,
    TAKEBACK_RESPONSE,
    RECORD_RESPONSE,
    CHANGE_PWD_RESPONSE,
    REFRESH_PAGE_PWD,
    SHOW_OPEN
}
