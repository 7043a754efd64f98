/*
 * Starts or ends an energy-gun reward on a seat from a server notice, switching that seat's gun
 * type and setting its remaining duration.
 */
using LanvoVex;
using QWData;
using QWLib;
using static QWLib.Utility;
using UnityEngine;

namespace QWPacket
{
    /// <summary>
    /// 能量炮奖励
    /// </summary>
    public class RecvEnergyGun : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.protoDoubleRewardNotice reward = new FishStructs.protoDoubleRewardNotice(msgdata);

            // An unrecognised seatId maps to UserSeat.Unknow, and if no seat resolves the notice
            // is rejected with false.
            UserSeat seat = reward.seatId.GetEnumValue(UserSeat.Unknow);
            ISeatInfo seatInfo = GameController.getUserSeat(seat);

            if (seatInfo.IsNullOrDestroyed())
            {
                return false;
            }
            else
            {
                if (reward.timeLeft <= 0)
                {
                    // The previous gun type is restored and the effect hidden only while the seat
                    // is still on the energy gun, so a repeated end notice changes only the
                    // duration.
                    if (seatInfo.theGun.curSeatGunType == SeatGunType.Energy)
                    {
                        seatInfo.theGun.changeSeatGun(seatInfo.theGun.preSeatGunType);
                        GameController.getSceneMgr().EnergyEffectMgr.disappear(seatInfo);
                    }
                }
                else
                {
                    IRoomUser seatUser = DataModule<DataGame>.Instance.room.getUserBySeat(seat);
                    GameController.Instance.showTextMgr.energyMgr.show(seatUser);
                    seatInfo.theGun.changeSeatGun(SeatGunType.Energy);
                }

                // The duration is set in both branches, so an end notice also passes timeLeft /
                // 1000, which is zero or less.
                seatInfo.theGun.setDuration(reward.timeLeft / 1000);
            }

            return true;
        }
    }
}
