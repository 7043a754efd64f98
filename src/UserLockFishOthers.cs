/*
 * Shows another player's fish lock. onStart sets the other-player marker image and listens for
 * fish creation. OnCreateFish starts the lock when the created fish is the one the user is
 * locking. Update then moves the marker until the fish dies, the user leaves or lockFishId falls
 * to zero.
 */
using QWLib;

public class UserLockFishOthers : UserLockFishBase
{
    public UserLockFishOthers()
    {

    }

    /// <summary>
    /// 开始
    /// </summary>
    protected override void onStart()
    {
        _lockImageName = "LockEffect_other";
        base.onStart ();
        Register (Event_GAME.CreateFishFinish, OnCreateFish);
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        if (Extension.IsNullOrDestroyed (_lockFishObj)) {
            return;
        }
        if (_lockFishObj.isDead || user.isLeft || user.lockFishId <= 0) {
            UnLockFish ();
            return;
        }
        OnMove ();
    }

    /// <summary>
    /// 新的鱼创建响应函数
    /// </summary>
    /// <param name="id">事件ID.</param>
    /// <param name="param">事件附带参数.</param>
    private void OnCreateFish(int id, object param)
    {
        // param must be a boxed uint fish id; the cast throws on any other type.
        uint fishID = (uint)param;
        if (fishID <= 0)
            return;
        if (Extension.IsNullOrDestroyed (user) || !user.isLocking || user.isLeft)
            return;
        if (user.lockFishId == fishID) {
            LockFishData data = new LockFishData ();
            data.uin = user.uin;
            EventSystem.SendEvent (Event_GAME.LockSkillStart, data);
            LockFish (fishID);
        }
    }

}
