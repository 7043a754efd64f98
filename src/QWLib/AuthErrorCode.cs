namespace QWLib
{
    /// <summary>
    /// errcode of the login (authorize) reply. ErrorCodeDefine gives codes 2, 6, 7, 8, 9, 10, 13,
    /// 15 and 19 their own texts and the other members a generic text.
    /// </summary>
    public enum AuthErrorCode
    {
        errOk = 0,
        errProtoFault = 1,
        errAccountNotExist = 2,
        errIpForbid = 3,
        errDevForbid = 4,
        errSysFault = 5,
        errSysForbid = 6,
        errDupLogin = 7,
        errAccountFault = 8,
        errGameOutService = 9,
        errItemOff = 10,
        errAccountBinded = 11,
        errPendingNew = 12,
        errSellNumber = 13,
        errFetchCoinFailure = 14,
        errUpdate = 15,
        errUnknow = 19,
    }
}
