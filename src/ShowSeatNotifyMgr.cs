/*
 * Adds per-seat tracking: show places an item at the seat's notify point and records it in
 * objDict, and clear later deactivates and recycles that object. Only the latest item per seat is
 * kept.
 */
using System.Collections.Generic;
using QWLib;
using QWData;
using DG.Tweening;
using UnityEngine;

public class ShowSeatNotifyMgr : ShowNotifyMgr, IShowSeatNotifyMgr {

    protected Dictionary<UserSeat, GameObject> objDict = new Dictionary<UserSeat, GameObject>();

    public virtual void show() {

    }

    public virtual void show(IRoomUser user) {

    }

    /// <summary>
    /// 显示头上的文本
    /// </summary>
    /// <param name="msg">Msg.</param>
    /// <param name="seat">Seat.</param>
    public virtual void show(string msg, UserSeat seat) {
        var pos = GameController.getUserSeat(seat);
        var item = getItem<ShowNotifyItem>();
        item.show(msg, pos.notifyPoint);
        objDict[seat] = item.gameObject;
    }

    /// <summary>
    /// 清除
    /// </summary>
    /// <param name="seat">Seat.</param>
    public virtual void clear(UserSeat seat) {
        // The entry is removed first; an object already destroyed compares equal to null in Unity,
        // so it is dropped without recycling.
        if (objDict.ContainsKey(seat)) {
            var obj = objDict[seat];
            objDict.Remove(seat);
            if (obj != null) {
                obj.SetActive(false);
                PoolManager.Instance.recycle(obj);
            }
        }
    }
}
