/*
 * Request calls for the BoCake operating activity (detail, do, history, notices, reward claims),
 * plus a check that it is open.
 */
using UnityEngine;

namespace QWLib
{
    public interface IBoCakeManager
    {
        void ReqOpActiDetial();
        void ReqOpActiDo();
        void ReqOpActiDoHistory();
        void ReqOpActiNotice();
        void ReqOpActiReward(uint id, string doIdList, string rewardData);
        bool IsBoCakeOpen();
    }
}
