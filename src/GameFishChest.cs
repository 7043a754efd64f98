/*
 * Leaves the catch to the base class. When an item drops, it plays an item effect flying from the
 * chest to the catcher's gun point.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using QWData;
using ThinksquirrelSoftware.Utilities;
using DG.Tweening;

public class GameFishChest : GameFish
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GameFishChest() {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onCatch(uint uin, uint score, int gunLevel) {
        base.onCatch(uin, score, gunLevel);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void onItemCatched(uint uin, int itemTypeId, int num) {
        // The uin is used directly as the seat key. With no seat found, the method returns and
        // base onItemCatched is skipped as well.
        ISeatInfo seat = GameController.getUserSeat(uin);
        if (seat.IsNullOrDestroyed()) {
            return;
        }
        else {
            GameController.getSceneMgr().GetItemEffectMgr.playEffect(_transform.position, seat.gunPoint, itemTypeId, num);
        }

        base.onItemCatched(uin, itemTypeId, num);
    }
}
