/*
 * Runs the catch of a full-screen bomb. It shows a burst effect, shakes the camera and then runs
 * the base catch.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using ThinksquirrelSoftware.Utilities;
using QWData;

public class GameFishFullScreen : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishFullScreen() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        showBombBurstEffect(uin, (int)score);
        CameraShake.Shake();
        base.onCatch(uin, score, gunLevel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void showBombBurstEffect(uint uin, int score) {
        // The burst plays only when the catcher is the local user, and it is centred at the world
        // origin.
        if (uin != DataUser.Instance.uin) {
            return;
        }

        ((IBaseEffectMgr)GameController.getSceneMgr().BombBurstMgr).playEffect(Vector3.zero, uin, score, "BombBurst");
    }
}
