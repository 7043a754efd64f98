/*
 * Runs the usual base catch first, then reports this fish's id and its current position to
 * PirateShipManager as a dead fish.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWLib;
using QWData;

public class GameFishCardShip : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishCardShip() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        base.onCatch(uin, score, gunLevel);
        PirateShipManager.Instance.AddDeadFish(data.id, _transform.position);
    }
}
