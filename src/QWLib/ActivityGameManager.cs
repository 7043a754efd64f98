/*
 * Keeps a game object hidden until a game is entered and hides it again on leaving. While it is
 * showing, ActivityGame records the current time as the last shot time and sends a request to
 * reset the fire time.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QWLib
{
    class ActivityGameManager : MonoManagerBase<ActivityGameManager, IActivityGameManager>, IActivityGameManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActivityGameManager()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            base.Init();
            _gameObject.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivityGame()
        {
            // activeInHierarchy is false when this object or any parent is inactive, so outside a
            // game (after Init or OnLeaveGame) the call does nothing.
            if (_gameObject.activeInHierarchy)
            {
                Singleton<GameShootManager, IGameShootManager>.Instance.lastShootTime = DateTime.Now.Ticks;
                new QWPacket.ReqResetFireTime().Req();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnEnterGame()
        {
            base.OnEnterGame();
            _gameObject.SetActive(true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLeaveGame()
        {
            base.OnLeaveGame();
            _gameObject.SetActive(false);
        }
    }
}
