/*
 * Decides whether the local player may fire, then sends shots and hit reports to the server.
 * reqShoot calls canShoot, which checks the gun cooldown, the player's live bullet count and the
 * player's balance. If firing is allowed, shoot takes the shot from the room user, stamps the time
 * and sends a ReqShoot packet carrying a running bullet index. That index then drives the seat's
 * gun animation. reqCatch reports hits either on a locked fish or on every fish near an impact
 * point. clear resets the timer, index, cached user and warning flag, and the self property lazily
 * refills the user and the cooldown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QWLib;
using QWData;
using QWPacket;

public class GameShootManager : QWLib.Singleton<GameShootManager, IGameShootManager>, IGameShootManager
{
    public enum RESULT
    {
        Succ,
        /// <summary>
        /// OK is an alias with the same value as Succ.
        /// </summary>
        OK = Succ,
        ColdTime,
        ExceedMax,
        NotEnoughBalance,
        SendFaile,
        Error,
    }
    
    bool _isExceedMax;
    /// <summary>
    /// Next bullet index; clear sets it to 1, because a return of 0 from shoot means no shot was
    /// made.
    /// </summary>
    uint _bullerIndex;

    long _lastShootTime;
    public long lastShootTime
    {
        get { return _lastShootTime; }
        set { _lastShootTime = value; }
    }

    /// <summary>
    /// Cooldown taken from the gun table: a Gun_Speed of 200 gives 0.2, which is compared against
    /// the value TimePassed returns.
    /// </summary>
    float _coldTime;
    IRoomUser _self;
    private IRoomUser self
    {
        get
        {
            // The user is cached until clear runs, and the cooldown is computed only at that
            // moment, so a later gun change is not picked up before the next clear.
            if (_self == null)
            {
                _self = DataModule<DataGame>.Instance.room.getSelf();
                if (_self != null && _self.curGun != null)
                {
                    _coldTime = _self.curGun.Gun_Speed * 0.001f;//读取表
                }
            }

            return _self;
        }
    }

    bool _haveWarn;
    public void initGame()
    {  
        clear();
    }

    public void clear()
    {
        _lastShootTime = DateTime.Now.Ticks;
        _bullerIndex = 1;
        _self = null;
        _haveWarn = false;
    }

    //触发射击的入口函数
    public RESULT reqShoot()
    {        
        var result = canShoot();

        if (result != RESULT.Succ)
        {
            return result;
        }

        try
        {
            ISeatInfo chairInfo = QWLib.ControllerBase<GameController>.Instance.userSeatMgr.getSelfSeat();
            Vector3 direct = chairInfo.theGun.getDirect();      

            // A return of 0 means the room user refused the shot and no packet was sent.
            UInt32 Shootindex = shoot(direct.x, direct.y);

            if (Shootindex != 0)
                        {
                chairInfo.theGun.shoot(Shootindex);
                // The _self field is used directly here; it was filled by the self property during
                // canShoot.
                chairInfo.showUserScore(_self); //如果是自己位置的，修改自己的用户数据信息
                        }
            else
            {
                return RESULT.Error;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return RESULT.Error;
        }

        return RESULT.Succ;
    }

    RESULT canShoot() //判断能不能射击的。
    {
        //射击时间间隔，就是射击速度
        float _spanTime = QWLib.Utility.DateTimeTool.TimePassed(_lastShootTime);

        // The checks run in this order: cooldown, then bullet cap, then user and gun, then
        // balance. So a shot fired too soon reports ColdTime even when it is also over the cap.
        if (_spanTime < _coldTime)
        {
            return RESULT.ColdTime;
        }

        int count = GameController.getSceneMgr().BulletMgr.getSelfCount();

        if (checkExceedMax(count))
        {
            return RESULT.ExceedMax;
        }

        if (self == null)
        {
            return RESULT.Error;
        }

        if (self.curGun == null)
        {
            return RESULT.Error;
        }
        if (self.canShoot() == false)
        {
            return RESULT.NotEnoughBalance;
        }

        return RESULT.Succ;        
    }

    UInt32 shoot(float x, float y)
    {
        int bulletCap;
        if (self != null)
        {
            bulletCap = self.shoot();
        }
        else
        {
            return 0;
        }
        // The time stamp and bullet index move forward only when the room user accepts the shot.
        if (bulletCap <= 0)
            return 0;

        _lastShootTime = DateTime.Now.Ticks;

        ReqShoot pack = ReqMsgBase.GetNewItem<ReqShoot>();
        pack.req(x, y, _bullerIndex);

        _bullerIndex++;

        // Returns the index just sent: the first shot after clear sends 1 and returns 1, and the
        // next sends 2.
        return _bullerIndex - 1;
    }

    public void reqCatch(Vector3 point, UInt32 order, UInt32 lockFishId = 0)
    {
        ReqHitFishs packetHit;
        IGameFish targetItem = null;

        if (ControllerBase<GameController>.Instance == null)
            return;

        // An order of 0 sends nothing.
        if (order == 0)
            return;

        packetHit = new ReqHitFishs();

        if (lockFishId != 0)
        {
            targetItem = GameController.getSceneMgr().FishMgr.getFish(lockFishId);
        }

        // If no fish is locked, or the locked fish is missing, destroyed or dead, this falls back
        // to every fish within 0.5 of the impact point.
        if (!targetItem.IsNullOrDestroyed() && !targetItem.FishObj.IsNullOrDestroyed() && !targetItem.isDead)
        {
            targetItem.FishObj.onHurt();

            packetHit.addFish(targetItem.FishObj);
        }
        else
        {
            List<GameFish> listFish = new List<GameFish>();
            //从鱼管理器中根据射击位置集合特定范围内的鱼
            GameController.getSceneMgr().FishMgr.getInCircleFish(ref listFish, point, 0.5f);
            int totalCount = listFish.Count;
            if (totalCount < 1 )
            {
                // When no fish is in range, no packet is sent.
                return;
            }

            for (int i = 0; i < totalCount; i++)
            {
                listFish[i].onHurt();
                packetHit.addFish(listFish[i]);
            }
        }

        packetHit.sendReq(order);
    }

    /// <summary>
    /// Uses a latch with two thresholds: 50 or more live bullets sets the flag and shows the
    /// warning once. Counts from 40 to 49 keep the flag as it is, so going 50, then 45, still
    /// blocks firing. Dropping to 39 clears the flag, re-arms the warning and hides the notice.
    /// </summary>
    bool checkExceedMax(int count)
    {
        if (count >= 50)
        {
            _isExceedMax = true;
            if (_haveWarn == false)
            {
                MessageNotify.Instance.setButton(MessageNotify.ButtonType.Confirm, LanguageManager.getValueEx(2013), null);
                MessageNotify.Instance.showNotify(LanguageManager.getValueEx(11000020), string.Empty, false, true);
            }
            _haveWarn = true;
        }
        else
        {
            if (count < 40)
            {
                if (_isExceedMax)
                {
                    _isExceedMax = false;
                    _haveWarn = false;
                    MessageNotify.Instance.hide();
                }
            }
        }

        return _isExceedMax;
    }
}
