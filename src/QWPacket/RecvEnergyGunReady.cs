/*
 * Starts the energy effect between a fish's position and a seat's gun point when the server
 * signals that an energy-gun reward is ready.
 */
using QWData;
using QWLib;
using static QWLib.Utility;

namespace QWPacket
{
    public class RecvEnergyGunReady : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoDoubleRewardReady data = new FishStructs.protoDoubleRewardReady(this.msgdata);

            UserSeat seat = data.seatId.GetEnumValue(UserSeat.Unknow);
            ISeatInfo seatInfo = GameController.getUserSeat(seat);

            // Returns false without any effect when either the seat or the fish instance cannot be
            // found.
            if (seatInfo.IsNullOrDestroyed())
            {
                return false;
            }

            IGameFish theFish = GameController.getSceneMgr().FishMgr.getFish(data.fishInsId, false);

            if (theFish.IsNullOrDestroyed())
            {
                return false;
            }

            GameController.getSceneMgr().EnergyEffectMgr.appear(theFish.position, seatInfo.gunPoint);

            return true;
        }
    }
}
