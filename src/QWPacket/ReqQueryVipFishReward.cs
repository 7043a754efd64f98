/*
 * Builds the VIP fishing-reward query as this request's message, carrying the current user's uin.
 */
using UnityEngine;
using QWLib;

namespace QWPacket
{
    public class ReqQueryVipFishReward : ReqMsgBase
    {
        public ReqQueryVipFishReward()
        {
            FishStructs.QueryVipFishRewardRequest req = new FishStructs.QueryVipFishRewardRequest();
            req.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            msg = req;
        }
    }
}
