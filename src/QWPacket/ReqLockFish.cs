/*
 * Asks the game server to track one fish: Req builds a new notify message with the fish instance
 * id and the current user's uin from DataUser, then sends it.
 */
using System;
using System.Runtime.CompilerServices;
using QWLib;

namespace QWPacket
{
    // 锁定鱼
    public class ReqLockFish : ReqMsgBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReqLockFish()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Req(UInt32 id)
        {
            FishStructs.protoUserTrackFishNotify lockFishReq = new FishStructs.protoUserTrackFishNotify();
            lockFishReq.fishInsId = id;
            lockFishReq.uin = QWData.DataModule<QWData.DataUser>.Instance.uin;
            this.Send(lockFishReq, ServerType.GAME_SERVER);
        }
    }
}
