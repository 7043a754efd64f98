/*
 * Anti-addiction state set from an online-time notify, with a status, an in-status flag, a notice,
 * and profit scaling for long and int amounts.
 */
namespace QWLib
{
    /// <summary>
    /// None is 0, so an unset status reads as None.
    /// </summary>
    public enum AntiAddictionStatusType
    {
        None = 0,

        /**
        * 一小时以下
        */
        OneHour = 1,

        /**
        * 一到二小时之间
        */
        TwoHour = 2,

        /**
        * 二小时以上 50%收益
        */
        HalfProfit = 3,

        /**
        * 二小时以上 0收益
        */
        NullProfit = 4,
    }

    public interface IAntiAddictionManager
    {
        bool InAntiStatus { get; }
        AntiAddictionStatusType AntiAddictionStatus { get; }
        void OnRecvAntiAddictionStatus(FishStructs.protoUserTotalOnlineNotify msg);
        void ShowAntiAddictionNotify();
        /// <summary>
        /// Overloaded for long and int, so callers keep their own numeric type without a cast.
        /// </summary>
        long CaculateAntiAddictionProfit(long num);
        int CaculateAntiAddictionProfit(int num);
    }
}
