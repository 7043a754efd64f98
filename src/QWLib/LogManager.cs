/*
 * Reports SDK start, login, registration, logout, phone binding and payment outcomes in two ways.
 * First, each outcome goes as a named event with key/value EventData to every writer added through
 * addEventWriter. Then the matching TrackEventManager method is called. Player fields come from
 * the DataUser and ClientInfo singletons, and payment fields come from the AlnonixItem passed in.
 * Login failure and order requests skip the writers and go to tracking alone.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;
using QWData;

namespace QWLib
{
    public class LogManager : Singleton<LogManager, ILogManager>, ILogManager
    {
		/// <summary>
		/// Static, so it works without the singleton; one flag turns both Unity's developer console
		/// and its default logger on or off, apart from the per-level switches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initDebug(bool flag)
		{
			Debug.developerConsoleVisible = flag;
			Debug.logger.logEnabled = flag;
		}


		/// <summary>
		/// Per-level overrides; a level that was never set counts as switched on.
		/// </summary>
		Dictionary<LOG_LEVEL, bool> _levelDict = new Dictionary<LOG_LEVEL, bool>();
		/// <summary>
		/// Writers run in the order they were added; a writer added twice gets each event twice,
		/// and Remove takes out only its first entry.
		/// </summary>
		List<IEventWriter> _eventerList = new List<IEventWriter>();

		LOG_LEVEL _level;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init()
		{
			// Only the level switches are cleared here; writers and the current level are left as
			// they were.
			_levelDict.Clear();
		}

        public LOG_LEVEL level
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _level = value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _level; }
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLevelSwitch(LOG_LEVEL level,bool flag)
		{
			_levelDict[level] = flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetLevelSwitch(LOG_LEVEL level)
		{
			
			// Example: after SetLevelSwitch(a, false), GetLevelSwitch(a) gives false, while a
			// level never passed to SetLevelSwitch gives true.
			if(!_levelDict.ContainsKey(level))
			{
				return true;
			}

			return _levelDict[level];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void addEventWriter(IEventWriter writer)
		{
			_eventerList.Add(writer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void removeEventWriter(IEventWriter writer)
		{
			_eventerList.Remove(writer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void writeEvent(string name,string dataKey = "",EventData data = null)
		{
			// The count is read once before the loop, so the writer list must not shrink while an
			// event is being written.
			for(int i = 0, len = _eventerList.Count; i < len ; i++)
			{
				_eventerList[i].writeEvent(name,dataKey,data);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitSDK()
		{
			// The literal equals LoggerType.InitSDk; no key or data is passed, so writers get an
			// empty key and null data.
			writeEvent("InitSDk");
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventActivity();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoginSucc()
		{
			EventData data = new EventData();

			// The account id goes under the "role_id" key, not a key named after UIN.
			data.addData(LoggerDefine.UIN, DataUser.Instance.uin);
			data.addData(LoggerDefine.NICK, DataUser.Instance.nick);
			data.addData(LoggerDefine.CLIENT_IP, ClientInfo.Instance.strIp);
			data.addData(LoggerDefine.DEVICE_ID, ClientInfo.Instance.deviceId);

			// Runs before the Login event, so a new user's writers see Register and then Login,
			// both carrying this same EventData object.
			Register(data);

			writeEvent(LoggerType.Login, LoggerType.Login,data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventLogin(TrackEventID.ID_9030001);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Register(EventData data)
		{
			// Registration is reported only when DataUser marks the user as new, so a returning
			// user's login sends only the Login event.
			if (DataUser.Instance.isNewUser)
			{
				writeEvent(LoggerType.Register, LoggerType.Register,data);

				ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventRegister();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoginFailed(string errMsg)
		{
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventLoginFailed(errMsg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Logout()
		{
			EventData data = new EventData();

			data.addData(LoggerDefine.UIN, DataUser.Instance.uin);

			writeEvent(LoggerType.Logout, LoggerType.Logout, data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventLogout();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BindSucc()
		{
			EventData data = new EventData();

			// The mobile number is read twice, here and for tracking below, so both get the value
			// held at call time.
			data.addData(LoggerDefine.MOBILE, DataUser.Instance.mobile);
			writeEvent(LoggerType.BindSucced, LoggerType.BindSucced, data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventBindPhone(DataUser.Instance.mobile);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void reqOrder(AlnonixItem data)
		{
			// Order requests reach tracking only, with ID_9050002 and an empty message; writers
			// see nothing until alnonixStart or a failure.
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventPayStart(TrackEventID.ID_9050002, data.rechargeId, data.price, string.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void reqOrderFailed(AlnonixItem data, string errMsg)
		{
			// Uses the same event type as alnonixFailed, so writers cannot tell a failed order
			// request from a failed payment.
			OnAlnonixLog(LoggerType.AlnonixFailed, LoggerType.AlnonixFailed, data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventPayStart(TrackEventID.ID_9050003, data.rechargeId, data.price, errMsg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void alnonixStart(AlnonixItem data)
		{
			OnAlnonixLog(LoggerType.AlnonixStart, LoggerType.AlnonixStart, data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventPayStart(TrackEventID.ID_9050001, data.rechargeId, data.price, string.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void alnonixSucc(AlnonixItem data)
		{
			OnAlnonixLog(LoggerType.AlnonixSucced, LoggerType.AlnonixSucced, data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventPaySuccess(data.rechargeId, data.price);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void alnonixFailed(AlnonixItem data, AlnonixFailedType type, string failReason = "")
		{
			OnAlnonixLog(LoggerType.AlnonixFailed, LoggerType.AlnonixFailed, data);

			// Example: type X with failReason "timeout" gives "X:timeout", and an empty failReason
			// gives just "X".
			if (!failReason.IsNullOrEmpty())
			{
				failReason = string.Format("{0}:{1}", type, failReason);
			}
			else
			{
				failReason = type.ToString();
			}
			
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventPayFailed(data.rechargeId, data.price, failReason);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void alnonixCancel(AlnonixItem data)
		{
			OnAlnonixLog(LoggerType.AlnonixCancel, LoggerType.AlnonixCancel, data);

			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventPayCancel(data.rechargeId, data.price);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnAlnonixLog(string type ,string key ,AlnonixItem data)
		{
			// A new EventData is built for each call, so writers keeping the object do not see
			// later events change it.
			EventData eventData = new EventData();

			eventData.addData(LoggerDefine.ALNONIX_ORDER_ID, data.orderid);
			eventData.addData(LoggerDefine.ALNONIX_IAPID, data.itemId);
			// The payment type and the channel both take AlnonixFrom, so the two keys always hold the
			// same value.
			eventData.addData(LoggerDefine.ALNONIX_OBDALIX_TYPE, data.AlnonixFrom);
			eventData.addData(LoggerDefine.ALNONIX_AMOUNT, data.price);
			eventData.addData(LoggerDefine.ALNONIX_CHANNEL, data.AlnonixFrom);
			eventData.addData(LoggerDefine.ALNONIX_CURRENCY_TYPE, data.currencyType);

            // The player's id and nickname are read from DataUser when the event fires, not taken
            // from the AlnonixItem.
            eventData.addData(LoggerDefine.UIN, DataUser.Instance.uin);
            eventData.addData(LoggerDefine.NICK, DataUser.Instance.nick);

			eventData.addData(LoggerDefine.ITEM_NAME, data.name);

			writeEvent(type, key, eventData);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void onDisconnect(string error = "")
		{
		}
    }
}
