/*
 * Gold calling activity requests (detail, do, history, reward), plus a check that the activity
 * exists.
 */
using UnityEngine;

namespace QWLib
{
    public interface IGoldCallingManager
    {
        void ReqOpActiDetial();
        void ReqOpActiDo(string doData);
        void ReqOpActiDoHistory();
        void ReqOpActiReward(string rewardData);
        bool IsActivityExits();
    }
}
