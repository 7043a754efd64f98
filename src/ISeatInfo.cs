/*
 * Seat contract bound to a UserSeat and a user uin. It exposes world anchor points for coin,
 * diamond, score, bomb, gun, lottery, column, here and notify effects, plus its gun and score and
 * level display. Only gunPoint is writable.
 */
using QWData;
using UnityEngine;

/// <summary>
/// 管理座位
/// </summary>
public interface ISeatInfo
{
    UserSeat seat { get; }
    void init(UserSeat userSeat);

    uint uin { get; set; }

    Vector3 coinPoint { get; }

    Vector3 diamondPoint { get; }

    Vector3 scorePoint { get; }

    Vector3 bombCoinPoint { get; }

    Vector3 gunPoint { get; set; }

    Vector3 LotteryPoint { get; }

    Vector3 columnPoint { get; }

    Vector3 herePoint { get; }

    Vector3 notifyPoint { get; }

    ISeatGunMgr theGun { get; }

    void Clear();

    void showUserScore(IRoomUser user = null);

    void showUserLevel(IRoomUser user = null);
    
    void ShowChangeGun();
}
