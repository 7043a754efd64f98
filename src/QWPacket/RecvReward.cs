/*
 * Parses a reward query response from msgdata and wraps each server reward in a RewardData. The
 * list is then handed, together with the response's reqId, to RewardManager.
 */
namespace QWPacket
{
    public class RecvReward : QWLib.RecvMsgBase
    {
        override protected bool OnRecv()
        {
            var packet = new FishStructs.protoQueryDictRewardResponse(msgdata);
            var rewardDatas = new System.Collections.Generic.List<QWLib.RewardData>();
            foreach (var reward in packet.rewardList)
            {
                var data = new QWLib.RewardData(reward);
                rewardDatas.Add(data);
            }
            QWLib.RewardManager.Instance.onRecvReward(packet.reqId, rewardDatas);
            return true;
        }
    }
}
