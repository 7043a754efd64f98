/*
 * Per-seat gun control: loads a user's gun and aims it by x and y or a world position, optionally
 * forced. It fires with an order number, swaps gun type, and tracks current and previous type,
 * self seat and fish lock state.
 */
using UnityEngine;
using QWData;

public interface ISeatGunMgr
{
    SeatGunType curSeatGunType { get; }
    SeatGunType preSeatGunType { get; }
    //加载枪
    void loadGun(IRoomUser user);

    //设置方向
    void setDirect(float x, float y, bool force = false);

    void setDirect(Vector2 worldPos, bool force = false);

    void setDirect(Vector3 worldPos, bool force = false);

    void setDuration(float duration);

    // 是否自己的座位
    bool isSelf { get; set; }

    /// <summary>
    ///发射子弹
    /// </summary>
    /// <param name="order"></param>
    void shoot(uint order = 0);

    Vector3 getDirect();

    //清除渔网，主要是场景切换清理
    void Clear();

    void changeSeatGun(SeatGunType type);

    bool isLockFish { get; set; }
}
