/*
 * Runs the catch of a type bomb. It gathers the positions of the live fish of the config's Target
 * type, plays a bomb effect from this fish to them, then runs the base catch.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using QWLib;

public class GameFishTypeBomb : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishTypeBomb() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        Vector3 fishPosition = _transform.position;
        // Only x and y are scaled by 72, so (1.5, -2, 0) becomes (108, -144, 0).
        fishPosition.x = fishPosition.x * 72.0f;
        fishPosition.y = fishPosition.y * 72.0f;
        List<Vector3> targetPosition = getFishPositions(data.config.Target);
        GameController.getSceneMgr().TypeBombEffectMgr.play(fishPosition, targetPosition);
        base.onCatch(uin, score, gunLevel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<Vector3> getFishPositions(string target) {
        List<IGameFish> fishes = GameController.getSceneMgr().FishMgr.getTypeFishes(target);

        List<Vector3> returnList = new List<Vector3>();
        foreach (IGameFish targetFish in fishes) {
            // Null or destroyed fish are skipped, so the list can be shorter than the fish list or
            // empty.
            if (targetFish.IsNullOrDestroyed()) {
                continue;
            }

            Vector3 position = targetFish.position;
            // Uses the same 72 scaling as the bomb's own position, so source and targets share one
            // space.
            position.x = position.x * 72.0f;
            position.y = position.y * 72.0f;
            returnList.Add(position);
        }

        return returnList;
    }
}
