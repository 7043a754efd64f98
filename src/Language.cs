/// <summary>
/// Language-table keys of the check-in game (1054xxxx), read through LanguageManager.getValueEx.
/// </summary>
public enum Language : uint
{
    checkIn_NotOpen = 10540001,
    signIn1 = 10540002,
    signIn2 = 10540003,
    currentWaiting = 10540004,
    historyItemState1 = 10540005,
    historyItemState2 = 10540006,
    notConsumeDimond = 10540007,
    checkInBuyLimit = 10540008,
}
