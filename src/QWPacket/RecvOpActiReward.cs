/*
 * Copies a reward-claim response into an OpActivityRewardModel and raises RecvOpActiReward with
 * the model as the argument. The model is not cached in DataOpActivity.
 */
using QWLib;
using FishStructs;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvOpActiReward : RecvMsgBase
    {
        public RecvOpActiReward()
        { }

        protected override bool OnRecv()
        {
            FishStructs.protoOpActiRewardResponse protos = new FishStructs.protoOpActiRewardResponse(msgdata);
            OpActivityRewardModel data = new OpActivityRewardModel();
            data.acti_id = protos.acti_id;
            data.do_idlist = protos.do_idlist;
            data.result = protos.result;
            data.rewardId = protos.rewardId;

            EventSystem.SendEvent(Event_OpActivity.RecvOpActiReward, data);
            return true;
        }
    }
}
