/*
 * Daily task activity requests, a max-box setter, and separate red-dot checks for boxes, the
 * turnplate and daily tasks.
 */
namespace QWLib
{
    public interface IDailyTaskRevisionManager
    {
        void ReqOpActiDetial();
        void ReqOpActiDo(string doData);
        void ReqOpActiDoHistory();
        void ReqOpActiReward(string rewardData);
        bool IsActivityExits();
        void SetMaxBoxActivity();

        void CheckBoxRedDot();
        void CheckTurnplateRedDot();
        void CheckDailyTaskRedDot();
    }
}
