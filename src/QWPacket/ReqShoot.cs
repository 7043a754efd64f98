/*
 * Sends a shoot request for the current user to the game server, marked as not from a robot, with
 * the order number supplied by the caller.
 */
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 射击请求
    public class ReqShoot : ReqMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReqShoot()
            : base()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void req(float x, float y, uint order)
        {
            FishStructs.ShootRequest shootreq = new FishStructs.ShootRequest();
            shootreq.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            shootreq.is_robot = 0;
            // The direction is sent as fixed point scaled by 10000 and truncated to int; for
            // example, 0.5f becomes 5000.
            shootreq.x = (int)(x * 10000);
            shootreq.y = (int)(y * 10000);
            shootreq.order = order;
            this.Send(shootreq, ServerType.GAME_SERVER);
        }
    }
}
