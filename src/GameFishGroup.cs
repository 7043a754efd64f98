/*
 * A fish type that adds only an empty constructor to GameFish.
 */
using System.Runtime.CompilerServices;

public class GameFishGroup : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishGroup() {
    }
}
