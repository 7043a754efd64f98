namespace QWLib
{
    /// <summary>
    /// The tables of ErrorCodeManager: the same code can carry different text in each group.
    /// </summary>
    public enum ErrorGroup
    {
        Global,
        UserInfoUpdate,
        AuthErrorCode,
        DisConnectType,
        ActivityErrorCode,
    }
}
