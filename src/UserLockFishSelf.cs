/*
 * Runs the local player's lock skill as a state machine with three states. Stop means the skill is
 * off, Idle means it is searching for a target, and Lock means a target is being followed. Skill
 * start and end events move between Stop and Idle, save and restore the auto-fire setting, and add
 * or remove touch handling. In Idle, each frame tries the highest-BaseScore living fish on screen,
 * and a touch tries the highest-scoring fish under the touch point. A successful LockFish issues a
 * ReqLockFish request, aims the gun, forces auto-fire and enters Lock; Update returns to Idle when
 * CheckFish fails.
 */
using QWLib;
using QWPacket;
using QWData;
using UnityEngine;

public class UserLockFishSelf : UserLockFishBase
{
    private GameObject _gunEffect;

    /// <summary>
    /// 游戏鱼管理器
    /// </summary>
    private IGameFishMgr _gameFishMgr;
    /// <summary>
    /// 锁定的层
    /// </summary>
    private int _lockLayer;

    /// <summary>
    /// 锁定状态
    /// </summary>
    private LOCK_STATUS _lockStatus;
    /// <summary>
    /// 锁定状态
    /// </summary>
    private LOCK_STATUS LockStatus
    {
        get { return _lockStatus; }
        set { _lockStatus = value; }
    }
    /// <summary>
    /// 是否开自动发射
    /// </summary>
    private bool _isAutoFire;

    public UserLockFishSelf()
    {
    }

    /// <summary>
    /// 开始
    /// </summary>
    protected override void onStart()
    {
        _lockImageName = "LockEffect_1";
        _gameFishMgr = GameSceneMgr.Instance.FishMgr;
        _lockStatus = LOCK_STATUS.Stop;
        //监听玩家换座技能结束
        Register(Event_GAME.userChgSeatNext, onChgSeat);
        //监听锁定技能开始事件
        Register(Event_GAME.SelfLockSkillStart, onLockStart);
        //监听锁定技能结束事件
        Register(Event_GAME.SelfLockSkillEnd, onLockEnd);
        // NameToLayer gives the seat layer's index and the shift turns it into a one-bit mask,
        // e.g. layer 9 gives 1 << 9 = 512; CheckFish passes this mask to FishIsInArea.
        _lockLayer = 1 << LayerMask.NameToLayer(GetLayerName(user.seat));
        base.onStart();
    }

    /// <summary>
    /// 监听锁定技能开始
    /// </summary>
    /// <param name="id">事件ID.</param>
    /// <param name="param">附带参数.</param>
    private void onLockStart(int id, object param)
    {
        Register(Event_GAME.UserTouchInput, OnClick);
        DataModule<DataGame>.Instance.room.getSelf().isLocking = true;
        // Saves the player's own auto-fire choice, because LockFish later forces auto-fire on and
        // onLockEnd must restore the saved value.
        _isAutoFire = ControllerBase<GameController>.Instance.inputMgr.autoFire;
        // Announces auto-fire as unavailable while the skill runs; onLockEnd sends true again.
        EventSystem.SendEvent(Event_GAME.autoFireAvailable, false);
        ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat().theGun.isLockFish = true;
        // Idle makes Update call AutoLock every frame until some fish is locked.
        LockStatus = LOCK_STATUS.Idle;
    }
    /// <summary>
    /// 监听锁定技能结束
    /// </summary>
    /// <param name="id">事件ID.</param>
    /// <param name="param">附带参数.</param>
    private void onLockEnd(int id, object param)
    {
        UnRegister(Event_GAME.UserTouchInput, OnClick);
        DataModule<DataGame>.Instance.room.getSelf().isLocking = false;
        // Clears the current target; the Stop set next makes Update, OnClick and LockFish do
        // nothing until the next skill start.
        UnLockFish();
        //设置锁定状态
        LockStatus = LOCK_STATUS.Stop;
        ControllerBase<GameController>.Instance.inputMgr.autoFire = _isAutoFire;
        ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat().theGun.isLockFish = false;
        EventSystem.SendEvent(Event_GAME.autoFireAvailable, true);
        LockEndEffect();
    }

    /// <summary>
    /// 结束锁定特效
    /// </summary>
    private void LockEndEffect()
    {
        if (!Extension.IsNullOrDestroyed(_gunEffect))
        {
            _gunEffect.SetActive(false);
            MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(_gunEffect, 0f);
        }
        _gunEffect = null;
    }

    /// <summary>
    /// 监听座位改变开始
    /// </summary>
    /// <param name="id">事件ID.</param>
    /// <param name="param">附带参数.</param>
    private void onChgSeat(int id, object param)
    {
        // A seat change moves the player to another layer, so the mask and the marker's layer are
        // both recomputed before any re-lock.
        _lockLayer = 1 << LayerMask.NameToLayer(GetLayerName(user.seat));
        if (!Extension.IsNullOrDestroyed(_lockObj))
        {
            // GameObject.layer takes the layer index, not the shifted mask held in _lockLayer.
            _lockObj.layer = LayerMask.NameToLayer(GetLayerName(user.seat));
        }
        if (Extension.IsNullOrDestroyed(user))
        {
            return;
        }
        if (user.isLeft)
        {
            return;
        }
        //重新锁定之前的鱼
        if (user.lockFishId > 0)
        {
            // This re-lock still returns false when the skill is in Stop.
            LockFish(user.lockFishId);
        }
    }



    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // Stop does nothing and Idle only searches; only the Lock state reaches the checks below.
        switch (LockStatus)
        {
            case LOCK_STATUS.Stop:
            {
                return;
            }
            case LOCK_STATUS.Idle:
            {
                AutoLock();
                return;
            }
        }

        if (LockStatus != LOCK_STATUS.Lock) {
            return;
        }
        //如果鱼死亡或者鱼不在玩家炮台的屏幕内
        if (!CheckFish()){
            if (!Extension.IsNullOrDestroyed(user)){
                // Clearing lockFishId and going back to Idle lets AutoLock choose a new target on
                // the next frame.
                user.lockFishId = 0;
            }
            LockStatus = LOCK_STATUS.Idle;
            return;
        }
        // Aims the gun at the marker first, then moves the marker along with the fish.
        SetGunDirect();
        OnMove();
    }

    /// <summary>
    /// 判断鱼是否在玩家炮台的屏幕内
    /// </summary>
    /// <returns>True:表示在屏幕内  false:表示不在屏幕内.</returns>
    private bool CheckFish()
    {
        // Checks go from user to id to fish to area; any missing user, zero id, missing or dead
        // fish, or failed area test means the lock is dropped.
        if (Extension.IsNullOrDestroyed(user))
        {
            return false;
        }
        if (user.lockFishId == 0)
        {
            return false;
        }
        if (Extension.IsNullOrDestroyed(_lockFishObj))
        {
            return false;
        }
        if (_lockFishObj.isDead)
        {
            return false;
        }
        // The area test receives only the seat's layer mask, not the locked fish.
        if (!_gameFishMgr.FishIsInArea(_lockLayer))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 设置炮台方向
    /// </summary>
    protected override void SetGunDirect()
    {
        if (!Extension.IsNullOrDestroyed(_lockObj))
        {
            // Only the marker's x and y are used for aiming; its z is ignored.
            ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat().theGun.setDirect(_lockObj.transform.position.x, _lockObj.transform.position.y,true);
        }
    }

    /// <summary>
    /// 设置锁定鱼
    /// </summary>
    /// <param name="fishId">鱼ID.</param>
    public override bool LockFish(uint fishId)
    {
        // Locking is refused outside the skill, which also covers seat-change re-locks and taps.
        if (LockStatus == LOCK_STATUS.Stop)
        {
            return false;
        }
        //如果锁定失败
        if (!base.LockFish(fishId))
        {
            // When base.LockFish fails, no request is sent and the state is left unchanged.
            return false;
        }
        //请求锁定状态
        ReqMsgBase.GetNewItem<ReqLockFish>().Req(fishId);
        //如果是空闲状态就切换到锁定状态
        if (LockStatus == LOCK_STATUS.Idle)
        {
            // Only the Idle-to-Lock step aims the gun and forces auto-fire; switching targets
            // while already in Lock only sends the request.
            SetGunDirect();
            //设置自动炮
            ControllerBase<GameController>.Instance.inputMgr.autoFire = true;
            LockStatus = LOCK_STATUS.Lock;
        }
        return true;
    }

    /// <summary>
    /// 释放锁定的鱼
    /// </summary>
    protected override void ClearLock()
    {
        base.ClearLock();
    }

    /// <summary>
    /// 自动锁定
    /// </summary>
    private void AutoLock()
    {
        // This runs on every Idle frame, so a fish list is built and a LockFish attempt is made
        // each frame until one succeeds.
        if (LockStatus == LOCK_STATUS.Stop)
        {
            return;
        }
        uint fishId = GetAutoLockFish();
        LockFish(fishId);
        return;
    }

    /// <summary>
    /// 获取自动锁定的鱼
    /// </summary>
    /// <returns>鱼Id.</returns>
    private uint GetAutoLockFish()
    {
        // A fresh list is made on each call and filled by getInFullscreenFish through the ref
        // argument.
        System.Collections.Generic.List<GameFish> fishList = new System.Collections.Generic.List<GameFish>();
        GameSceneMgr.Instance.FishMgr.getInFullscreenFish(ref fishList);
        uint fishId= GetHeightScoreFish(fishList);
        return fishId;
    }

    /// <summary>
    /// 响应界面的点击
    /// </summary>
    /// <param name="id">事件ID.</param>
    /// <param name="param">附带参数，表示的点击的位置.</param>
    private void OnClick(int id, object param)
    {
        if (LockStatus == LOCK_STATUS.Stop)
        {
            return;
        }
        // param must be a boxed Vector3 screen position, otherwise the unboxing throws.
        Vector3 touchPosition = (Vector3)param;
        Camera bgCamera = GlobalTool.GetCamera("BgCamera");
        if (bgCamera == null)
        {
            return;
        }
        // The touch is converted through the background camera, and the cast to Vector2 drops z.
        Vector2 pos = (Vector2)bgCamera.ScreenToWorldPoint(touchPosition);
        // A zero direction makes RaycastAll report the colliders that overlap the point itself.
        RaycastHit2D[] RH2s = Physics2D.RaycastAll(pos, Vector2.zero);

        if (RH2s.Length <= 0)
        {
            return;
        }
        var fishList = new System.Collections.Generic.List<GameFish>();
        for (int i = 0; i < RH2s.Length; i++)
        {
            RaycastHit2D rh2 = RH2s[i];
            if (rh2.collider == null)
            {
                continue;
            }
            // Only colliders tagged Fish or Property count. GetComponentInParent also searches the
            // collider's parents, so a child collider maps to its fish.
            if (!rh2.collider.gameObject.tag.Equals("Fish") && !rh2.collider.gameObject.tag.Equals("Property"))
            {
                continue;
            }

            fishList.Add(rh2.collider.gameObject.GetComponentInParent<GameFish>());
        }

        if (fishList.Count <= 0)
        {
            return;
        }
        // When several fish overlap the touch, the one with the highest base score is chosen.
        LockFish(GetHeightScoreFish(fishList));
    }

    /// <summary>
    /// 获取分数最高的鱼
    /// </summary>
    /// <returns>The height score fish.</returns>
    /// <param name="fishList">Fish list.</param>
    private uint GetHeightScoreFish(System.Collections.Generic.List<GameFish> fishList)
    {
        // A linear scan keeps the living fish with the highest BaseScore. Ties keep the earlier
        // fish because the comparison is strict, e.g. scores 5, 20, 20 pick the second fish.
        IGameFish fishObj = null;
        for (int i = 0; i < fishList.Count; i++)
        {
            GameFish f = fishList[i];
            if (f.isDead)
            {
                continue;
            }
            if (Extension.IsNullOrDestroyed(fishObj) || fishObj.isDead)
            {
                fishObj = f;
            }
            else if (fishObj.data.config.BaseScore < f.data.config.BaseScore)
            {
                fishObj = f;
            }
        }
        // Returns 0 when the list is empty or every fish is dead; callers pass that 0 straight to
        // LockFish.
        if (Extension.IsNullOrDestroyed(fishObj) || fishObj.isDead)
        {
            return 0;
        }


        return fishObj.id;
    }
    /// <summary>
    /// 锁定状态
    /// </summary>
    private enum LOCK_STATUS
    {
        /// <summary>
        /// Stop means the skill is inactive, Idle means it is active without a target, and Lock
        /// means a target is being followed.
        /// </summary>
        Stop,
        Idle,
        Lock
    }
}
