/*
 * A treasure ship with a coin-burst particle child under body/bomb. The particles are hidden at
 * init, shown and played when the ship is caught, and stopped and hidden on destroy. During move
 * setup it sends the pirate boat arrival event, unless a fish with its id is already full-screen
 * or its path has passed 10 percent.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using QWLib;
using ThinksquirrelSoftware.Utilities;
using QWData;

public class GameFishTreasureShip : GameFish
{
    private ParticleSystem bombCoin = null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishTreasureShip() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void init(DataFish data) {
        base.init(data);
        // The particle system is looked up again on every init, so a reused object starts with the
        // burst hidden.
        bombCoin = this._transform.FindChildObj("body/bomb").GetComponent<ParticleSystem>();
        if (bombCoin != null) {
            bombCoin.gameObject.SetActive(false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        if (bombCoin != null) {
            bombCoin.gameObject.SetActive(true);
            bombCoin.Play();
        }

        CameraShake.Shake();
        // Unlike most catches, this calls onDead instead of base onCatch.
        onDead();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void initMoveObj(DataFish data) {
        base.initMoveObj(data);

        // If a fish with the same id is already full-screen, the arrival event has been covered
        // and is not sent again.
        List<GameFish> fishes = new List<GameFish>();
        GameSceneMgr.Instance.FishMgr.getInFullscreenFish(ref fishes);
        for (int i = 0; i < fishes.Count; i++) {
            if (fishes[i].data.id == data.id) {
                return;
            }
        }

        // A ship that enters mid-path sends no event. For example, CurPercent 0.3 returns here,
        // while 0.05 sends it.
        if (_fishMove.CurPercent > 0.1f) {
            return;
        }

        EventSystem.SendEvent(Event_GAME.PirateBoatCome, null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onDestroy() {
        base.onDestroy();
        if (bombCoin != null) {
            bombCoin.Stop();
            bombCoin.gameObject.SetActive(false);
        }
    }
}
