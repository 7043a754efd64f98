/*
 * Watches the game-server connection. While the object is active and not paused, Update sends a
 * heartbeat about once a second and measures the seconds since the newest reply. Above 4.1 s the
 * state moves from normal to warning, and above 18 s it moves to error. Replies arrive through the
 * recvHeartBeat event and move _lastRecvTime forward. A warning pauses player input, and an error
 * quits the room, disconnects and offers a relogin. Entering or leaving the game, and the app
 * pausing or resuming, switch the state and the active flag that gates Update.
 */
using System;
using QWPacket;
using UnityEngine;

namespace QWLib
{
	public class HeartBeatManager : MonoManagerBase<HeartBeatManager, IHeartBeatManager>, IHeartBeatManager
	{
		/// <summary>
		/// Tick count of the newest reply, or of the moment the game was entered or resumed; a
		/// received reply never moves it backwards.
		/// </summary>
		private long _lastRecvTime;
		/// <summary>
		/// Tick count at which the last heartbeat went out, as returned by ReqHeartBeat.
		/// </summary>
		private long _sendTime;
		/// <summary>
		/// Sequence number for outgoing heartbeats; it goes up by one after each send.
		/// </summary>
		private int _index;
		private HeartBeatStatus _status;

		private HeartBeatStatus status
		{
			get { return _status; }
		}

		public override void Init()
		{
			// Starts paused and inactive, so Update does not run until OnEnterGame activates the
			// object.
			_status = HeartBeatStatus.Pause;
			_gameObject.SetActive(false);
			base.Init();
			Register(Event_Commen.recvHeartBeat, onRecvHeartBeat);
		}
		
		private void Update()
		{
			if (status == HeartBeatStatus.Error)
				return;

			if (status == HeartBeatStatus.Pause)
				return;

			// Seconds since the last reply. For example, a gap of 50,000,000 ticks gives 5.0,
			// which is above 4.1 in the normal state and triggers a warning.
			var time = getTimeByTicket(_lastRecvTime);

			if (status == HeartBeatStatus.Nomarl)
			{
				if (time > 4.1f)
					onWarn();
			}
			else if (status == HeartBeatStatus.Warn)
			{
				// If a reply brings the gap back under 4.1 s, the normal state returns and the
				// notice is hidden; with no reply for 18 s, the connection counts as lost.
				if (time < 4.1f)
				{
					resume();
					MessageNotify.Instance.hide();
				}
				else if (time > 18)
					onError();
			}

			// Heartbeats keep going out in both the normal and the warning state, once more than a
			// second has passed since the last send.
			if (getTimeByTicket(_sendTime) > 1)
			{
				sendHeartBeat();
			}
		}

		private void sendHeartBeat()
		{
			_sendTime = ReqHeartBeat.sendRequest(_index++);
		}

		private void onRecvHeartBeat(int id, object param)
		{
			// The payload must be a boxed long. A timestamp older than the stored one is dropped,
			// so late replies cannot move the time backwards.
			var data = (long) param;
			if (_lastRecvTime > data)
				return;

			_lastRecvTime = data;
		}

		private float getTimeByTicket(long time)
		{
			// DateTime ticks are 100 ns each, so dividing by 10,000,000 gives seconds.
			return (DateTime.Now.Ticks - time)*1f/10000000;
		}

        public void resume()
        {
            ReqHeartBeatResume.sendRequest();

            _status = HeartBeatStatus.Nomarl;

            setAutoFire(true);

            // Resets the reply time so the gap from before the pause does not trigger an immediate
            // warning.
            _lastRecvTime = DateTime.Now.Ticks;
        }

        public void pause()
        {
            _status = HeartBeatStatus.Pause;

            ReqHeartBeatPause.sendRequest();

            setAutoFire(false);
        }

        public void onWarn()
        {
            MessageNotify.Instance.showNotify(LanguageManager.getValueEx(1017), string.Empty, false, true);

            _status = HeartBeatStatus.Warn;

            setAutoFire(false);
        }

        public void onError()
        {
            _status = HeartBeatStatus.Error;

            ReqQuitRoom.sendRequest();

            MonoManagerBase<ConnectManager, IConnectManager>.Instance.Disconnect(ServerType.GAME_SERVER);

			// The relogin runs only when the message's callback fires.
			MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(1015), () =>
			{
                ManagerBase<LoginManager, ILoginManager>.Instance.AutoRelogin();
            });
        }

        public override void OnEnterGame()
        {
            _gameObject.SetActive(true);

            _status = HeartBeatStatus.Nomarl;

            _lastRecvTime = DateTime.Now.Ticks;
        }

        public override void OnLeaveGame()
        {
            _gameObject.SetActive(false);

            _status = HeartBeatStatus.Pause;
        }

        private void setAutoFire(bool isTrue)
		{
			// Input is touched only while a GameController instance exists.
			if (!isInGame())
				return;

            if (isTrue)
            {
				ControllerBase<GameController>.Instance.inputMgr.resume();
            }
            else
            {
				ControllerBase<GameController>.Instance.inputMgr.pause();
            }
        }

        private bool isInGame()
        {
            return !ControllerBase<GameController>.Instance.IsNullOrDestroyed();
        }
        
        void OnApplicationFocus(bool isFocus){
            Debug.Log(GetType() + " OnApplicationFocus:" + isFocus);
        }
        
        void OnApplicationPause(bool pauseStatus){
            Debug.Log(GetType() + " OnApplicationPause:" + pauseStatus);
            // The error state survives an app pause or resume; only OnEnterGame or a direct call
            // to resume leaves it.
            if (status == HeartBeatStatus.Error)
                return;
            if(pauseStatus){
                pause();
            }else{
                resume();
            }
        }
	}
}
