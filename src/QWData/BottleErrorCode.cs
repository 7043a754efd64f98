namespace QWData
{
    /// <summary>
    /// Result codes of the drift-bottle replies (0 is success), in the order
    /// DataDriftBottle.GetTipsByErrCode lists them.
    /// </summary>
    public enum BottleErrorCode
    {
        PropNoEnough = 1,
        TotalRechargeNoEnough = 2,
        VipNoEnough = 3,
        MoneyNoEnough = 4,
        TodayChangePwdReachLimit = 5,
        VerifyCodeErr = 6,
        OperateCD = 7,
        NotHaveBottle = 8,
        GetUserInfoFailed = 9,
        BottleNotExist = 10,
        BottleOpenFailed = 11,
    }
}
