namespace QWLib
{
    /// <summary>
    /// error_code of the server's close-client message. ErrorCodeDefine has texts for 1001-1005
    /// and 1008 and generic texts for ILLEGAL_SOURCE and ILLEGAL_PROTOCOL, which take the two
    /// codes between. Reasons that share a text (1002, 1003) share the AutoRelogin answer.
    /// </summary>
    public enum DisConnectType
    {
        CHANGE_ACCOUNT = 1001,
        OTHER_PALCE_LOGIN = 1002,
        SERVER_KIKED = 1003,
        WRONG_ACCOUNT_PASSWD = 1004,
        ACCOUNT_NOT_FOUND = 1005,
        ILLEGAL_SOURCE = 1006,
        ILLEGAL_PROTOCOL = 1007,
        UNKONWN = 1008,
    }
}
