/*
 * Check-in activity requests (detail, do, history, reward), an open check, a red-dot refresh, and
 * the current type as a string.
 */
namespace QWLib
{
    public interface ICheckInGameManager
    {
        void ReqOpActiDetial();
        void ReqOpActiDo(string doData);
        void ReqOpActiDoHistory();
        void ReqOpActiReward(string doIdList, string rewardData);
        bool IsCheckInGameOpen();
        void CheckRedDot();
        string GetCurType();
    }
}
