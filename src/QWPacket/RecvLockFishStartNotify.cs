/*
 * Starts a lock-on skill for a user. For other players, the room entry records the locked fish id,
 * while the local player's entry is left unchanged. A LockSkillStart event carries the uin and
 * fish id, and the return value comes from the base handler.
 */
using QWData;
using QWLib;
using LanvoVex;

namespace QWPacket
{
    public class RecvLockFishStartNotify : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoUserTrackFishNotifySync data = new FishStructs.protoUserTrackFishNotifySync(this.msgdata);

            IRoomUser user = DataModule<DataGame>.Instance.room.getUserByUin(data.uin);

            if (!user.IsNullOrDestroyed() && data.uin != DataModule<DataUser>.Instance.uin)
            {
                user.isLocking = true;
                user.lockFishId = data.fishInsId;
            }

            LockFishData lockFishData = new LockFishData();
            lockFishData.uin = data.uin;
            lockFishData.fishInsId = data.fishInsId;

            EventSystem.SendEvent(Event_GAME.LockSkillStart, lockFishData);
            return base.OnRecv();
        }
    }
}
