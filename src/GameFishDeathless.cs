/*
 * Sends the pirate boat arrival event as soon as it is initialised. Its onDead is overridden with
 * an empty body, so calls to it do nothing here.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWData;
using QWLib;

public class GameFishDeathless : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishDeathless() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void init(DataFish data) {
        base.init(data);
        EventSystem.SendEvent(Event_GAME.PirateBoatCome, null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void onDead() {
    }
}
