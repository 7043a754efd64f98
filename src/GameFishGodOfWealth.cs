/*
 * Delays the real catch until the god of wealth effect ends. onCatch marks the fish dead, starts
 * the effect, the sound and the camera shake. The EffectEnd event later calls base onCatch with
 * the uin, score and gun level carried in the event's catch info.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWLib;
using ThinksquirrelSoftware.Utilities;
using QWData;

public class GameFishGodOfWealth : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishGodOfWealth() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void AddEventListeners() {
        Register(GodOfWealthEffectMgr.Event_GodOfWealth.EffectEnd, EffectEnd);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void EffectEnd(int nEvent, object param) {
        // Every listener gets the event, so only the fish whose id matches the catch info goes on.
        // The cast expects param to be a CatchInfoModel.
        GodOfWealthEffect.CatchInfoModel cim = (GodOfWealthEffect.CatchInfoModel)param;
        if (_data == null) {
            return;
        }

        if (cim.fishId != _data.id) {
            return;
        }

        // Calls the base onCatch directly, because this class's own onCatch would start the effect
        // again.
        base.onCatch(cim.uin, (uint)cim.score, cim.gunLevel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        showEffect(uin, (int)score, gunLevel);
        // The fish is flagged dead right away, even though the base catch waits for EffectEnd.
        _isDead = true;
        _theEffect.onReadyDead();
        playSound("hit/hit_bignumber");
        CameraShake.Shake();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void showEffect(uint uin, int score, int gunLevel) {
        // Picks the self or other effect by comparing against the local user's uin. The fish id is
        // passed along so EffectEnd can match it back to this fish.
        if (uin == DataUser.Instance.uin) {//myself
            GameController.getSceneMgr().GodOfWealthEffectMgr.playEffect(Vector3.zero, uin, score, gunLevel, "GodOfWealthMyself", _data.id);
        }
        else {//other
            GameController.getSceneMgr().GodOfWealthEffectMgr.playEffect(Vector3.zero, uin, score, gunLevel, "GodOfWealthOther", _data.id);
        }
    }
}
