/*
 * Copies the ticket count from the VIP fishing-reward reply into DataFishReward, where
 * FishRewardWindow reads it on show.
 */
using UnityEngine;
using QWLib;
using QWPacket;
using QWData;

namespace QWPacket
{
    public class RecvQueryVipFishReward : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.QueryVipFishRewardRespone data = new FishStructs.QueryVipFishRewardRespone(msgdata);
            DataModule<QWData.DataFishReward>.Instance.FishRewardTicketNum = data.ticket;
            return true;
        }
    }
}
