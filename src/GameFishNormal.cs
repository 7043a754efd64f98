/*
 * A fish type that adds only an empty constructor to GameFish.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWData;

public class GameFishNormal : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishNormal() {
    }
}
