/*
 * Fans events out to many managers. Each registered manager's lifecycle and connection methods are
 * chained into one multicast delegate per event, and calling the matching method on this object
 * invokes that chain in subscription order. Managers join through AddManager and leave through
 * RemoveManager. The manager base classes call these on construction or wake, and on finalization
 * or destroy.
 */
using System;
using ValbeRo;

namespace QWLib
{
    public class ManagerFunc : IManager, IManagerFunc
    {
        /// <summary>
        /// Each field stays null until a manager subscribes and becomes null again when its last
        /// handler is removed, which is why every broadcast below checks for null first.
        /// </summary>
        Action _releaseFunc = null;
        Action _clearFunc = null;

        OnFuncConnect _onConnectFunc = null;
        OnFuncConnect _onDisconnectFunc = null;
        OnFuncConnect _onConnectFailedFunc = null;
        Action _onLoginFunc = null;
        Action _onLogoutFunc = null;
        Action _onEnterHallFunc = null;
        Action _onLeaveHallFunc = null;
        Action _onEnterGameFunc = null;
        Action _onLeaveGameFunc = null;

        public ManagerFunc() { }

        /// <summary>
        /// Removing first makes registration idempotent: adding the same manager twice still leaves
        /// one handler per event, so each broadcast reaches it once.
        /// </summary>
        public void AddManager(IManager manager)
        {
            if (manager == null) return;
            this.RemoveManager(manager);
            this._releaseFunc += manager.Release;
            this._clearFunc += manager.Clear;

            this._onConnectFunc += manager.OnConnect;
            this._onDisconnectFunc += manager.OnDisconnect;
            this._onConnectFailedFunc += manager.OnConnectFailed;
            this._onLoginFunc += manager.OnLogin;
            this._onLogoutFunc += manager.OnLogout;
            this._onEnterHallFunc += manager.OnEnterHall;
            this._onLeaveHallFunc += manager.OnLeaveHall;
            this._onEnterGameFunc += manager.OnEnterGame;
            this._onLeaveGameFunc += manager.OnLeaveGame;
        }
        /// <summary>
        /// Delegate removal matches both the target instance and the method, so only this manager's
        /// handlers are dropped; removing a manager that was never added changes nothing.
        /// </summary>
        public void RemoveManager(IManager manager)
        {
            if (manager == null) return;
            this._releaseFunc -= manager.Release;
            this._clearFunc -= manager.Clear;

            this._onConnectFunc -= manager.OnConnect;
            this._onDisconnectFunc -= manager.OnDisconnect;
            this._onConnectFailedFunc -= manager.OnConnectFailed;
            this._onLoginFunc -= manager.OnLogin;
            this._onLogoutFunc -= manager.OnLogout;
            this._onEnterHallFunc -= manager.OnEnterHall;
            this._onLeaveHallFunc -= manager.OnLeaveHall;
            this._onEnterGameFunc -= manager.OnEnterGame;
            this._onLeaveGameFunc -= manager.OnLeaveGame;
        }

        /// <summary>
        /// Init does not broadcast; each manager's own Init is called by ManagerList when it
        /// creates that manager.
        /// </summary>
        virtual public void Init() { }
        /// <summary>
        /// Release and Clear reach every subscribed manager, so one call here releases or clears
        /// all of them.
        /// </summary>
        virtual public void Release() { if (this._releaseFunc != null) this._releaseFunc(); }

        virtual public void Clear() { if (this._clearFunc != null) this._clearFunc(); }

        virtual public void OnLogin() { if (this._onLoginFunc != null) this._onLoginFunc(); }
        virtual public void OnLogout() { if (this._onLogoutFunc != null) this._onLogoutFunc(); }
        /// <summary>
        /// Connection events with a null ServInfo are dropped before any handler runs.
        /// </summary>
        virtual public void OnConnectFailed(ServInfo serv) { if (serv != null) if (this._onConnectFailedFunc != null) this._onConnectFailedFunc(serv); }
        virtual public void OnConnect(ServInfo serv) { if (serv != null) if (this._onConnectFunc != null) this._onConnectFunc(serv); }
        virtual public void OnDisconnect(ServInfo serv) { if (serv != null) if (this._onDisconnectFunc != null) this._onDisconnectFunc(serv); }
        virtual public void OnEnterHall() { if (this._onEnterHallFunc != null) this._onEnterHallFunc(); }
        virtual public void OnLeaveHall() { if (this._onLeaveHallFunc != null) this._onLeaveHallFunc(); }
        virtual public void OnEnterGame() { if (this._onEnterGameFunc != null) this._onEnterGameFunc(); }
        virtual public void OnLeaveGame() { if (this._onLeaveGameFunc != null) this._onLeaveGameFunc(); }

    }
}
