/// <summary>
/// Common events: account, coin, red dot, language, dictionary, heartbeat and recharge updates.
/// </summary>
public enum Event_Commen
{
    recvUpdateAccountInfo,
    recvAutographInfo,
    recvCoinChange,
    updateRedDot,
    recvRechargeEx,
    recvAlnonixCheck,
    recvHeartBeat,
    recvLanguageString,
    recvDictCommen,
    NotifyUpdateLanguage,
    NotifyTime_00_00,
}
