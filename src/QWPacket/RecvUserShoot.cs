/*
 * Handles a shoot response from the server. It decodes the message, marks the matching room user
 * as having shot, aims and fires that user's seat gun, and raises a balance-change event for the
 * user. If the user, the GameController or the seat is missing, it stops there and returns false,
 * and the later steps do not run.
 */
using System;
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 用户射击
    public class RecvUserShoot : RecvMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RecvUserShoot()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool OnRecv()
        {
            FishStructs.ShootRespone respone = default(FishStructs.ShootRespone);

            respone = new FishStructs.ShootRespone(this.msgdata);
            if (respone == null)
            {
                return false;
            }

            QWData.IRoomUser user = QWData.DataModule<QWData.DataGame>.Instance.room.getUserByUin(respone.uin);
            if (user == null)
            {
                return false;
            }

            user.shoot();

            if (ControllerBase<GameController>.Instance == null)
            {
                return false;
            }

            ISeatInfo seat = GameController.getUserSeat(respone.uin);
            if (seat.IsNullOrDestroyed())
            {
                return false;
            }

            // Coordinates arrive scaled by 10000, matching the encoding in ReqShoot; for example,
            // x = 5000 becomes 0.5f.
            seat.theGun.setDirect(new UnityEngine.Vector3(respone.x / 10000.0f, respone.y / 10000.0f, 0), false);
            seat.theGun.shoot(0);

            EventSystem.SendEvent((Enum)Event_GAME.userChgBalance, (object)respone.uin);

            return true;
        }
    }
}
