/*
 * Tracks which guns the local player may use, based on a gun level equal to the player's coin
 * balance times a configured rate. Init requests a common config, and its callback pw fills a
 * room-to-rate dictionary and sets the rate for the current room. The limited maximum gun and the
 * list of still-locked guns are built from the room on first access, then cached until Init or
 * OnLeaveGame clears them. The next and previous gun methods switch guns through ChangeGunMgr and
 * refuse any gun whose level is above the player's level.
 */
using System.Collections.Generic;
using QWData;
using LanvoVex;
using QWLib;

/// <summary>
/// 炮限制
/// </summary>
public class DataGunLimit : DataModule<DataGunLimit>
{
    #region 参数
    
    private float _rate;//炮倍率
    /// <summary>
    /// Keyed by room id, as getRate reads it; only setRateDict writes to it.
    /// </summary>
    private Dictionary<uint, float> _rateDict = new Dictionary<uint, float>();//炮倍率字典
    /// <summary>
    /// Init sets this to true; initUnActiveGunList sets it to false when the room returns an empty
    /// locked list.
    /// </summary>
    public bool canShowMessage;//弹框提示
    private tDictGun _limitMaxGun;//限制后的最大炮
    private List<tDictGun> _unactiveGunList;//未解锁的炮列表

    /// <summary>
    /// 炮倍(金额/游戏币)
    /// </summary>
    public float rate
    {
        get { return _rate; }
    }
    
    /// <summary>
    /// 自己的炮等级
    /// </summary>
    public int myGunLevel
    {
        get
        {
            // The cast truncates: 1235 coins at a rate of 0.5 gives 617.5, so the level is 617. A
            // rate of 0 gives level 0.
            if (GameController.isInGame())
                return  (int) (DataGame.Instance.room.getSelf().coin * rate);
            else
                return  (int) (DataUser.Instance.coin * rate);
        }
    }
    
    /// <summary>
    /// 自己被限制后的最大炮
    /// </summary>
    public tDictGun limitMaxGun
    {
        get
        {
            // A null result from the room is not cached, so the room is asked again on the next
            // access.
            if (_limitMaxGun == null)
                _limitMaxGun = DataGame.Instance.room.getSelfLimitMaxGun(myGunLevel);
            return _limitMaxGun;
        }
    }
    
    /// <summary>
    /// 未解锁的炮列表
    /// </summary>
    private List<tDictGun> unactiveGunList
    {
        get
        {
            if (_unactiveGunList == null)
                _unactiveGunList = initUnActiveGunList();
            return _unactiveGunList;
        }
    }
    #endregion

    #region 生命周期
    
    public override void Init()
    {
        base.Init();
        _unactiveGunList = null;
        _limitMaxGun = null;
        canShowMessage = true;
        // The callback pw runs when the config arrives; until then _rate keeps its earlier value,
        // which is the default of 0 if it was never set.
        DictCommenManager.Instance.getDictCommen(1017, pw);
    }

    public override void OnLeaveGame()
    {
        base.OnLeaveGame();
        _unactiveGunList = null;
        // Clearing both caches makes them rebuild for the next room on their next access.
        _limitMaxGun = null;
    }

    #endregion

    #region 私有函数



    /// <summary>
    /// 初始化未解锁的炮列表
    /// </summary>
    private List<tDictGun> initUnActiveGunList()
    {
        // The list is written straight into the field here, so the unactiveGunList getter then
        // assigns the same list again.
        _unactiveGunList = DataGame.Instance.room.getSelfLimitGun(myGunLevel);
        if (_unactiveGunList != null)
        {
            if (_unactiveGunList.Count == 0)
            {
                canShowMessage = false;
            }
            else
            {
                //最后的解锁倍的炮不需要解锁
                var tDictGun = _unactiveGunList.Find(x =>
                    x.Gun_ID == DataGame.Instance.room.getSelfMinGun().Gun_ID);
                if (tDictGun != null)
                    _unactiveGunList.Remove(tDictGun);
            }
        }

        return _unactiveGunList;
    }
    
    /// <summary>
    /// 设置实际汇率字典 炮编码->汇率
    /// </summary>
    private void setRateDict(uint key, string strValue)
    {
        float value;
        if (float.TryParse(strValue, out value))
        {
            // A later call with the same key overwrites the value; text that does not parse leaves
            // any earlier value in place.
            _rateDict[key] = value;
        }
    }

    /// <summary>
    /// 获取该炮的汇率
    /// </summary>
    private float getRateDict(uint key)
    {
        if (_rateDict.ContainsKey(key))
            return _rateDict[key];
        // A room id with no entry gives a rate of 0, which makes myGunLevel 0.
        return 0;
    }
    
    /// <summary>
    /// 获取当前房间该炮倍率
    /// </summary>
    private float getRate()
    {
        if (DataGame.Instance.room.IsNullOrDestroyed())
            return 0;
        // _rate is only assigned in pw, so it reflects the room at the time the config arrived and
        // is not recomputed when the room changes.
        return getRateDict(DataGame.Instance.room.roomId);
    }

    #endregion
    
    #region 公共函数
    
    /// <summary>
    /// 自己被限制后的最大炮id
    /// </summary>
    public int getSelfLimitMaxGunId()
    {
        // Returns -1 both outside a game and when the room reports no limited maximum gun.
        if (!GameController.isInGame())
            return -1;
        if (limitMaxGun != null)
        {
            return limitMaxGun.Gun_ID;
        }

        return -1;
    }

    /// <summary>
    /// 检测有没有新解锁的炮，如果有返回true
    /// </summary>
    public bool checkNewAvailableGun()
    {
        if (unactiveGunList == null) return false;
        if (unactiveGunList.Count == 0)
        {
            return false;
        }
        // Only the first locked entry is tested against the current level.
        var tDictGun = unactiveGunList[0];
        var b = !checkGunIsLimit(tDictGun);
        if (b)
        {
            // Both caches are rebuilt at the new level. The rebuilt list is trimmed again by
            // initUnActiveGunList.
            _limitMaxGun = DataGame.Instance.room.getSelfLimitMaxGun(myGunLevel);
            _unactiveGunList = initUnActiveGunList();
        }

        return b;
    }

    /// <summary>
    /// 检测炮是不是被限制了
    /// </summary>
    /// <param name="theGun"></param>
    public bool checkGunIsLimit(tDictGun theGun)
    {
        // A null gun counts as limited, so changePreGun can pass a missing maximum gun here
        // without dereferencing it.
        return theGun == null || theGun.Gun_level > myGunLevel;
    }

    /// <summary>
    /// 切换下一个炮
    /// </summary>
    /// <returns>是否切换成功,切换失败是满倍</returns>
    public bool changeNextGun()
    {
        var nextGun = getNextGun();
        // With no next gun, the selection wraps to the minimum gun and the method still reports
        // success.
        if (nextGun == null)
        {
            ChangeGunMgr.changeMinGun();
        }
        else
        {
            if (checkGunIsLimit(nextGun))
            {
                return false;
            }
            else
            {
                ChangeGunMgr.changeGun(nextGun.Gun_ID);
            }
        }
        return true;
    }

    /// <summary>
    /// 获得当前炮的下一个炮
    /// </summary>
    private tDictGun getNextGun()
    {
        var self = DataGame.Instance.room.getSelf();
        if (!self.IsNullOrDestroyed())
        {
            return DataGame.Instance.room.getSelfNextGun(self.curGun);
        }

        return null;
    }
    
    /// <summary>
    /// 切换上一个炮
    /// </summary>
    public bool changePreGun()
    {
        var preGun = getPreGun();
        if (preGun == null)
        {
            // With no previous gun, the selection wraps to the maximum gun, but only if the
            // player's level allows that gun.
            var maxGun = DataGame.Instance.room.getSelfMaxGun();
            if (!checkGunIsLimit(maxGun))
            {
                ChangeGunMgr.changeGun(maxGun.Gun_ID);
            }
            else
                return false;
        }
        else
        {
            ChangeGunMgr.changeGun(preGun.Gun_ID);
        }
        return true;
    }
    
    /// <summary>
    /// 获得当前炮的上一个炮
    /// </summary>
    private tDictGun getPreGun()
    {
        var self = DataGame.Instance.room.getSelf();
        if (!self.IsNullOrDestroyed())
        {
            return DataGame.Instance.room.getSelfPreGun(self.curGun);
        }

        return null;
    }

    #endregion

    #region 网络协议

    /// <summary>
    /// 通用配置
    /// </summary>
    /// <param name="commen"></param>
    private void pw(FishStructs.COMMON_INFO commen)
    {
        // Each of the four config parameters is stored under its own fixed room id; setRateDict
        // skips any value that does not parse.
        setRateDict(16781313, commen.param1);
        setRateDict(16781314, commen.param2);
        setRateDict(16781315, commen.param3);
        setRateDict(16781316, commen.param4);
        // Reads the current room's entry, or 0 when there is no room.
        _rate = getRate();

    }
    #endregion
}
