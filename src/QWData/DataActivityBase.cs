/*
 * Generic base for per-activity data modules, each bound to one activity type through the
 * protected _opActivityType that a subclass sets. Instance fetches the T module from the
 * DataCenter on demand, adding it if absent. The activity summary is looked up lazily in
 * DataOpActivity's list and cached until logout. The stored begin and end times drive the status
 * that OpActivityStatus reports.
 */
using System;
using QWLib;
using static QWLib.Utility;
using ValbeRo;
namespace QWData
{
	public class DataActivityBase<T> : IDataModule, IManager where T : class, IDataModule, new()
	{
		#region 构造、实例、释放
		static T s_instance = default(T);
		/// <summary> 获取单例数据模块 </summary>
		public static T Instance
		{
			get
			{
				if (s_instance.IsNullOrDestroyed())
				{
					s_instance = ManagerBase<DataCenter, IDataCenter>.Instance.GetModule<T>();
					if (s_instance.IsNullOrDestroyed())
						s_instance = ManagerBase<DataCenter, IDataCenter>.Instance.AddModule<T>();
				}

				return s_instance;
			}
		}

		/// <summary> 检测ModuleList中是否已经有单例数据模块 </summary>
		public static bool IsCreatedInstance()
		{
			return !s_instance.IsNullOrDestroyed();
		}

		~DataActivityBase()
		{
			Singleton<Manager>.Instance.MgrFunc.RemoveManager(this);
		}
		#endregion

		#region 初始化、清除、释放数据
		public virtual void Init()
		{ Clear(); }

		/// <summary> 清除数据，一般在清除缓存的时候用，缓存重建前会调用此方法 </summary>
		public virtual void Release()
		{ }

		public virtual void Clear()
		{ }
		#endregion

		#region 派发事件给模块
		public virtual void OnConnect(ServInfo serv)
		{ }

		public virtual void OnDisconnect(ServInfo serv)
		{ }

		public virtual void OnConnectFailed(ServInfo serv)
		{ }

		public virtual void OnLogin()
		{ }

		/// <summary>
		/// Dropping the cached summary makes the next opActivityInfoModel read search the list
		/// again.
		/// </summary>
		public virtual void OnLogout()
		{ _opActivityInfoModel = null; }

		public virtual void OnEnterHall()
		{ }

		public virtual void OnLeaveHall()
		{ }

		public virtual void OnEnterGame()
		{ }

		public virtual void OnLeaveGame()
		{ }
		#endregion

		#region 属性
		protected OpActivityType _opActivityType;
		public OpActivityType opActivityType
		{
			get
			{
				return _opActivityType;
			}
		}

		protected OpActivityInfoModel _opActivityInfoModel;
		public OpActivityInfoModel opActivityInfoModel
		{
			get
			{
				// Find returns null when no entry has this type, so the search repeats on every
				// read until the list holds a match.
				if (_opActivityInfoModel.IsNullOrDestroyed())
					_opActivityInfoModel = DataModule<DataOpActivity>.Instance.OpActivityList.Find(o => o.Type == _opActivityType);
				return _opActivityInfoModel;
			}
		}

		public uint ActivityId
		{
			get
			{
				// Reads the backing field, not the property, so this stays 0 until
				// opActivityInfoModel has been read and found an entry.
				if (!_opActivityInfoModel.IsNullOrDestroyed())
					return _opActivityInfoModel.ActivityId;
				return 0;
			}
		}
		
		OpActivityStatusType _opActivityStatus;
		public OpActivityStatusType OpActivityStatus
		{
			get
			{
				// Only Shelf and OnActivity are rechecked against the local clock, using strict
				// comparisons. Example: with begin 10:00 and end 12:00, it becomes OnActivity at
				// 11:00 and ActivityEnds at 12:30, but stays unchanged at 9:00. ActivityEnds is
				// never rechecked afterwards.
				if (_opActivityStatus == OpActivityStatusType.Shelf || _opActivityStatus == OpActivityStatusType.OnActivity)
				{
					DateTime time = DateTime.Now;
					if (time > _beginTime && time < _endTime)
						_opActivityStatus = OpActivityStatusType.OnActivity;
					else if (time > _endTime)
						_opActivityStatus = OpActivityStatusType.ActivityEnds;
				}

				return _opActivityStatus;
			}
			set
			{
				_opActivityStatus = value;
			}
		}

		DateTime _beginTime;
		public virtual void SetBeginTime(uint beginTime)
		{
			_beginTime = DateTimeTool.UnixTimestampToDateTime(beginTime);
		}
		public string BeginTime
		{
			get
			{
				return _beginTime.ToString("yyyy.MM.dd HH:mm:ss");
			}
		}
		DateTime _endTime;
		public virtual void SetEndTime(uint endTime)
		{
			_endTime = DateTimeTool.UnixTimestampToDateTime(endTime);
		}
		public virtual string EndTime
		{
			get
			{
				return _endTime.ToString("yyyy.MM.dd HH:mm:ss");
			}
		}
		#endregion
	}

}
