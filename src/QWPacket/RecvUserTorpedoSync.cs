/*
 * Turns a torpedo item sync message into a UserUseItem by copying the user, gun, item type and
 * each dead fish's id and score. It then broadcasts the item as recvOtherUsePropsResponse for UI
 * listeners and returns true on every path.
 */
using System;
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 用户取到穿甲子门同步
    public class RecvUserTorpedoSync : RecvMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecvUserTorpedoSync()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool OnRecv()
        {
            FishStructs.protoUseTorpedoItemSync msg = new FishStructs.protoUseTorpedoItemSync(this.msgdata);
            UserUseItem item = new UserUseItem();
            item.uin = msg.uin;
            item.gunId = msg.gunId;
            // gunId is unsigned, so this catches only zero, which is replaced with gun 1.
            if (item.gunId <= 0)
            {
                item.gunId = (uint)1;//一般武器 1
            }
            item.ItemType = msg.itemTypeId;
            foreach (FishStructs.FishHitData fish in msg.vecDeathFish)
            {
                HitFishScore score = new HitFishScore();
                score.fishId = fish.fishid;
                score.score = fish.score;
                item.fishs.Add(score);
            }

            EventSystem.SendEvent((Enum)Event_UI.recvOtherUsePropsResponse, item);
            return true;
        }
    }
}
