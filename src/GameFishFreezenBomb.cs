/*
 * A fish type that adds only an empty constructor to GameFish.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWLib;
using DG.Tweening;

public class GameFishFreezenBomb : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishFreezenBomb() {
    }
}
