/*
 * When caught, it skips the base catch handling and goes straight to onDead.
 */
using System.Runtime.CompilerServices;
using QWLib;

public class GameFishGuessing : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishGuessing() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        onDead();
    }
}
