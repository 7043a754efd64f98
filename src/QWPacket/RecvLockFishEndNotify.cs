/*
 * Ends a lock-on skill for a user. Other players' room entries have their lock flag and target
 * cleared, while the local player's entry is left alone. A LockSkillEnd event with fish id 0 is
 * sent for every uin.
 */
using QWData;
using QWLib;
using LanvoVex;
using UnityEngine;

namespace QWPacket
{
    public class RecvLockFishEndNotify : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoUserTrackSkillEndNotify data = new FishStructs.protoUserTrackSkillEndNotify(this.msgdata);

            IRoomUser user = DataModule<DataGame>.Instance.room.getUserByUin(data.uin);
            if (!user.IsNullOrDestroyed() && data.uin != DataModule<DataUser>.Instance.uin)
            {
                user.isLocking = false;
                user.lockFishId = 0;
            }
            var lockFishData = new LockFishData();
            lockFishData.uin = data.uin;
            lockFishData.fishInsId = 0;
            EventSystem.SendEvent(Event_GAME.LockSkillEnd, lockFishData);
            return true;
        }
    }
}
