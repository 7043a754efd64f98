/*
 * Handles a catch result from the server. It adjusts the total score for the local player, credits
 * it and shows it at the catcher's seat. It then marks each caught fish dead, plays its catch
 * reaction, and finally plays a coin-column effect. The gun config supplies a level that is passed
 * as energyGun to both the fish and the coin effect. Controller and scene lookups are re-checked
 * before each use, and a missing one skips only the visual step, not the score or dead-fish
 * bookkeeping.
 */
using LanvoVex;
using QWData;
using QWLib;
using UnityEngine;

namespace QWPacket
{
    public class RecvCatchFish : RecvMsgBase
    {
        protected override bool OnRecv()
        {
            FishStructs.HitFishRespone hitFishRespone = new FishStructs.HitFishRespone(this.msgdata);
            hitFishRespone.score = this.getScore(hitFishRespone.score, hitFishRespone.uin);
            this.ShowUserScore(hitFishRespone.uin, hitFishRespone.score);

            // Stays 1 when no gun config matches the response's gunid; otherwise it becomes that
            // gun's Gun_level.
            int energyGun = 1;
            tDictGun theGunInfo = ManagerBase<DictManager, IDictManager>.Instance.getConfigById<tDictGun>(tDictGun.ItemDefine.Gun_ID, hitFishRespone.gunid);
            if (!theGunInfo.IsNullOrDestroyed())
            {
                energyGun = theGunInfo.Gun_level;
            }

            ISceneInfo sceneInfo = DataModule<DataGame>.Instance.scene;
            int num = hitFishRespone.fishdata.Count;
            for (int i = 0; i < num; i++)
            {
                // The dead-fish record is written before any controller checks, so a fish is
                // marked dead even when there is no scene or fish object to animate.
                if (!sceneInfo.IsNullOrDestroyed())
                {
                    sceneInfo.addDeadFish(hitFishRespone.fishdata[i].fishid);
                }
                FishStructs.FishHitData fishHit = hitFishRespone.fishdata[i];
                if (ControllerBase<GameController>.Instance.IsNullOrDestroyed())
                {
                    continue;
                }
                if (GameController.getSceneMgr().IsNullOrDestroyed())
                {
                    continue;
                }
                if (GameController.getSceneMgr().FishMgr.IsNullOrDestroyed())
                {
                    continue;
                }
                IGameFish iFish = GameController.getSceneMgr().FishMgr.getFish(fishHit.fishid, false);
                if (iFish.IsNullOrDestroyed())
                {
                    continue;
                }
                // A regular fish shows its own per-fish score, while a fullscreen fish shows the
                // response's total score instead.
                if (iFish.fishType != FishType.Fullscreen)
                {
                    iFish.onCatch(hitFishRespone.uin, this.getScore(fishHit.score, hitFishRespone.uin), energyGun);
                }
                else
                {
                    iFish.onCatch(hitFishRespone.uin, this.getScore(hitFishRespone.score, hitFishRespone.uin), energyGun);
                }
            }

            if (ControllerBase<GameController>.Instance.IsNullOrDestroyed())
            {
                return true;
            }
            if (GameController.getSceneMgr().IsNullOrDestroyed())
            {
                return true;
            }
            if (GameController.getSceneMgr().CoinColumnMgr.IsNullOrDestroyed())
            {
                return true;
            }
            // The effect plays only when the score, cast to int, is above zero.
            if ((int)hitFishRespone.score > 0)
                GameController.getSceneMgr().CoinColumnMgr.playEffect(hitFishRespone.uin, (int)hitFishRespone.score, energyGun);
            return true;
        }

        /// <summary>
        /// Returns false when the uin has no room user or no GameController exists, and OnRecv
        /// ignores the result. In match rooms the balance is left unchanged and only the seat
        /// display is refreshed.
        /// </summary>
        private bool ShowUserScore(uint uin, uint score)
        {
            IRoomUser user = DataModule<DataGame>.Instance.room.getUserByUin(uin);
            if (user == null)
            {
                return false;
            }
            if (!DataModule<DataGame>.Instance.room.isMatch)
            {
                user.addBalance(score);
            }
            if (ControllerBase<GameController>.Instance == null)
            {
                return false;
            }
            ISeatInfo userSeat = GameController.getUserSeat(uin);

            if (!userSeat.IsNullOrDestroyed())
            {
                userSeat.showUserScore(user);
            }

            return true;
        }

        private uint getScore(uint score, uint uin)
        {
            // Only the local player's score goes through the anti-addiction calculation, widened
            // to long and cast back to uint; other players' scores pass through unchanged.
            if (uin == DataModule<DataUser>.Instance.uin)
            {
                return (uint)MonoManagerBase<AntiAddictionManager, IAntiAddictionManager>.Instance.CaculateAntiAddictionProfit((long)score);
            }
            return score;
        }
    }
}
