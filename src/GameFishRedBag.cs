/*
 * When caught, it bypasses the base onCatch and only calls onDead.
 */
using System.Runtime.CompilerServices;

public class GameFishRedBag : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishRedBag() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        onDead();
    }
}
