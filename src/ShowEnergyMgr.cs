/*
 * Shows a localized energy notice above the local player's seat, using the Energy pool path set in
 * onAwake.
 */
using QWLib;
using QWData;
using DG.Tweening;
using UnityEngine;

public class ShowEnergyMgr : ShowSeatNotifyMgr {

    protected override void onAwake() {
        prefab = "Energy";
        path = "GameScene/ShowText/Energy/Energy";
    }

    /// <summary>
    /// 显示头上的文本
    /// </summary>
    /// <param name="user">User.</param>
    public override void show(IRoomUser user) {
        string msg;
        //判断side
        if (user.isSelf) {
            msg = LanguageManager.getValueEx(11000033);
        } else {
            // Notices for other users are skipped.
            return;
        }
        show(msg, user.seat);
    }

    public override void show(string msg, UserSeat seat) {
        var pos = GameController.getUserSeat(seat);
        var item = getItem<ShowNotifyItemEnergy>();
        item.show(msg, pos.notifyPoint);
        // Overwrites any item already stored for the seat without recycling it; that item still
        // recycles itself when its fade ends.
        objDict[seat] = item.gameObject;
    }
}
