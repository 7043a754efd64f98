/*
 * Keeps one seat component for each table corner of the game room and updates them from game
 * events. Start fills all four seats from room data, shows the self-join effects, then registers
 * handlers for join, leave, balance, gun, seat change, level and account-info events. Most
 * handlers turn the event parameter into a room user, look up that user's seat in the dictionary
 * and call the matching display method on it. Other modules reach the panel through the static
 * instance property, which goes through GameController.
 */
using System;
using System.Collections.Generic;
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QWData;


public class UserSeatPanel : QWMonoBehaviour, IUserSeatMgr
{
    /// <summary>
    /// Maps each table corner to its seat component; initUserList fills all four entries during
    /// Start.
    /// </summary>
    Dictionary<UserSeat, BaseSeatInfo> _userSeatList = new Dictionary<UserSeat, BaseSeatInfo>();

    private uint _maxUserCount = 0;                          //最大玩家数量



    /// <summary>
    /// 用于其他模块获取接口
    /// </summary>
    public static IUserSeatMgr instance
    {
        get
        {
            // Returns null while no GameController instance exists, so callers must check the
            // result for null.
            if (GameController.Instance == null)
                return null;

            return GameController.Instance.userSeatMgr;
        }
    }
    

    void Start()
    {
        initUserList();

        initSelfJoinEffct();

        Register(Event_GAME.userJoin, onJoin);
        Register(Event_GAME.userChgBalance, onChgBalance);
        Register(Event_GAME.userLeave, onLeave);
        Register(Event_GAME.userChgGun, onChgGun);
        Register(Event_GAME.userChgSeat, onChgSeat);
        Register(Event_GAME.userLevelSync, onUserLevelSync);
        Register(Event_Commen.recvUpdateAccountInfo, onMyInfoSync);
    }

    /// <summary>
    /// 初始化座位
    /// </summary>
    void initSeat(UserSeat seat)
    {
        BaseSeatInfo seatInfo;
        // An existing component is reused, so running this again for a seat adds no second
        // component to the GameObject; otherwise a new one is chosen by room type.
        if (!_userSeatList.ContainsKey(seat))
        {
            seatInfo = getSeatInfo();
        }
        else
        {
            seatInfo = _userSeatList[seat];
        }

        // init binds the component to its seat and Clear resets its display before a user is
        // assigned.
        seatInfo.init(seat);
        seatInfo.Clear();
        _userSeatList[seat] = seatInfo;

        var user = QWData.DataModule<QWData.DataGame>.Instance.room.getUserBySeat(seat);

        // Empty seats still get initUser(null), so every seat ends up initialised whether or not
        // it is occupied.
        if (!user.IsNullOrDestroyed())
        {
            _userSeatList[seat].initUser(user);
        }
        else
        {
            _userSeatList[seat].initUser(null);
        }
    }


    /// <summary>
    /// 获取座位component
    /// </summary>
	private BaseSeatInfo getSeatInfo()
	{
		BaseSeatInfo newUser;
        // Normal rooms use the gun-limit component when the GUN_RATE_LIMIT switch is on (default
        // false); match rooms use the match component; master and any other room type use the
        // normal component.
        switch (QWData.DataModule<QWData.DataGame>.Instance.room.roomType)
        {
            case RoomType.Normal:
                if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.GUN_RATE_LIMIT, false))
                {
                    newUser = gameObject.AddComponent<GunLimitSeatInfo>();
                }
                else
                {
                    newUser = gameObject.AddComponent<NormalSeatInfo>();
                }
                
                break;
            case RoomType.Match:
                newUser = gameObject.AddComponent<MatchSeatInfo>();
                
                break;
            case RoomType.Master:
                newUser = gameObject.AddComponent<NormalSeatInfo>();

                break;
            default:
                newUser = gameObject.AddComponent<NormalSeatInfo>();
                break;
        }
		
		return newUser;
	}

    /// <summary>
    /// 初始化座位，只有玩家数据
    /// </summary>
    void initUserList()
    {
        initSeat(UserSeat.leftTop);
        initSeat(UserSeat.leftBottom);
        initSeat(UserSeat.rightTop);
        initSeat(UserSeat.rightBottom);
    }

    /// <summary>
    /// 自己进入时的特效
    /// </summary>
    private void initSelfJoinEffct()
    {
        GameController.Instance.showTextMgr.hereMgr.show();
        GameController.Instance.showTextMgr.vipEnterMgr.show();
    }

    /// <summary>
    /// 获取座位用户
    /// </summary>
    /// <param name="seat"></param>
    /// <returns></returns>
    public ISeatInfo getUserSeat(UserSeat seat)
    {
        if (!_userSeatList.ContainsKey(seat))
            return null;

        return _userSeatList[seat];
    }

    private ISeatInfo _selfSeat;
    /// <summary>
    /// 取得自己的座位
    /// </summary>
    /// <returns></returns>
    public ISeatInfo getSelfSeat()
    {
        // The self seat is cached and looked up again when it is empty or when its uin no longer
        // matches the current user's uin.
        if (_selfSeat == null || _selfSeat.uin != DataModule<QWData.DataUser>.Instance.uin)
        {
            _selfSeat = getUserSeat(DataModule<QWData.DataUser>.Instance.uin);
        }
        return _selfSeat;
    }

    public ISeatInfo getUserSeat(uint uin)
    {
        // A uin of 0 means no user, so null is returned without querying the room.
        if (uin < 1)
        {
            return null;
        }

        var player = DataModule<QWData.DataGame>.Instance.room.getUserByUin(uin);

        if (player == null)
        {
            return null;
        }

        return getUserSeat(player.seat);
    }

    /// <summary>
    /// 有玩家加入
    /// </summary>
	private void onJoin(int id, object param)
	{
	    // The param is a boxed number; a uin of 0 or an unknown user ends the handler early.
	    uint uin = Convert.ToUInt32(param);
        if (uin == 0)
            return;

        IRoomUser user = QWData.DataModule<QWData.DataGame>.Instance.room.getUserByUin(uin);
        if (user == null)
            return;

        //用于自己先进入时取不到数据
        user.gunSkinType = QWData.DataModule<QWData.DataGame>.Instance.room.GetUserEquip(uin);

		// addUser ignores users whose seat has no component.
		addUser(user);
        GameController.Instance.showTextMgr.vipEnterMgr.show(user);
	}

    /// <summary>
    /// 玩家离开
    /// </summary>
    private void onLeave(int id, object param)
    {
        
        IRoomUser user = getUserByUinParam(param);

        if (user == null)
            return;

        removeUser(user.seat);
    }

    /// <summary>
    /// 玩家资金变化
    /// </summary>
    private void onChgBalance(int id, object param)
    {
        var user = getUserByUinParam(param);
        if (user == null)
            return;

        // Users whose seat has no component are ignored.
        if (!_userSeatList.ContainsKey(user.seat))
            return;

        var seat = _userSeatList[user.seat];
        if (seat == null)
        {
            return;
        }

        seat.showUserScore(user);
        seat.showUserDiamond(user);
    }

    private IRoomUser getUserByUinParam(object param)
    {
        // Convert.ToUInt32 throws on negative or non-numeric values; 0 is treated as no user.
        uint uin = Convert.ToUInt32(param);
        if (uin == 0)
            return null;

        return QWData.DataModule<QWData.DataGame>.Instance.room.getUserByUin(uin);
    }

    /// <summary>
    /// 炮变化
    /// </summary>
    private void onChgGun(int id, object param)
    {
        var user = getUserByUinParam(param);
        if (user == null)
            return;

        if (!_userSeatList.ContainsKey(user.seat))
            return;

        var seat = _userSeatList[user.seat];
        if(seat == null) 
        {
            return;
        }
        seat.showUserGun(user);
    }


    /// <summary>
    /// 加玩家到房间
    /// </summary>
	private void addUser(IRoomUser user)
	{
		if (user.IsNullOrDestroyed())
			return;

        if (!_userSeatList.ContainsKey(user.seat))
			return;

        if (_userSeatList[user.seat] == null)
            return;

		_userSeatList[user.seat].userJoin(user);
	}
	

    /// <summary>
    /// 从房间删除玩家
    /// </summary>
	private void removeUser(UserSeat seat)
	{
		if (!_userSeatList.ContainsKey(seat))
			return;

        // Per-seat effects (coin columns, VIP notice, energy and here text) are cleared first.
        // Then the seat is reset and shown as joinable, and its dictionary entry is kept for
        // reuse.
        GameController.getSceneMgr().CoinColumnMgr.clear(seat);

        GameController.Instance.showTextMgr.vipEnterMgr.clear(seat);

        GameController.Instance.showTextMgr.energyMgr.clear(seat);

        GameController.Instance.showTextMgr.hereMgr.clear(seat);

        var seatInfo = _userSeatList[seat];
        seatInfo.Clear();
        seatInfo.showUserCanJoin(true);
    }


    /// <summary>
    /// 玩家换座位
    /// </summary>
    private void onChgSeat(int id, object param)
    {
        int seatValue = Convert.ToInt32(param);
        // EnumTool maps the int to a UserSeat and falls back to Unknow, which stops the change.
        UserSeat seat = QWLib.Utility.EnumTool.GetEnumValue(seatValue, UserSeat.Unknow);

        if (seat == UserSeat.Unknow)
            return;

        // Only the local player moves. It leaves the room data and its old seat is cleared before
        // user.seat changes, because removeUser needs the old seat. Then it is re-added to the
        // room data and to the new seat component.
        IRoomUser user = QWData.DataModule<QWData.DataGame>.Instance.room.getSelf();
        QWData.DataModule<QWData.DataGame>.Instance.room.userLeave(user.uin);
        removeUser(user.seat);

        user.seat = seat;
        QWData.DataModule<QWData.DataGame>.Instance.room.addUser(user as QWData.RoomUser);
        addUser(user);

        // userChgSeatNext is sent after the move, so listeners see the new seat.
        EventSystem.SendEvent(Event_GAME.userChgSeatNext, null);
    }


    /// <summary>
    /// 用户等级
    /// </summary>
    private void onUserLevelSync(int id, object param)
    {
        // Here the param carries the user object itself instead of a uin.
        var user = param as QWData.IRoomUser;
        if (user.IsNullOrDestroyed())
            return;
        BaseSeatInfo seatInfo = _userSeatList[user.seat];
        if (seatInfo != null)
        {
            seatInfo.showUserLevel(user);
        }
    }

    //收到玩家详细信息，如果是自己则更新自身信息
    private void onMyInfoSync(int id, object param)
    {
        // The param is not read; only the local player's seat is refreshed.
        var user = DataModule<QWData.DataGame>.Instance.room.getSelf();
        if (user.IsNullOrDestroyed())
            return;
        BaseSeatInfo seatInfo = _userSeatList[user.seat];
        if (seatInfo == null)
            return;
        seatInfo.showUserLottery(user);
    }
}
