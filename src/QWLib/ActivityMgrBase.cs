/*
 * Generic base for MonoBehaviour activity managers. Instance finds the T manager in the manager
 * list or adds one, caching it as the IT interface. Awake registers it with the manager dispatcher
 * and Destroy unregisters it. Init clears state and subscribes five virtual response handlers to
 * the activity events, so a subclass overrides only the ones it needs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QWPacket;
using ValbeRo;
namespace QWLib
{
	public class ActivityMgrBase<T, IT> : QWMonoBehaviour, IManager
		where T : QWMonoBehaviour, IT, IManager
	{
		#region 构造和实例化
		public ActivityMgrBase()
		{ }

		static IT s_instance = default(IT);
		/// <summary> 获取单例管理器 </summary>
		public static IT Instance
		{
			get
			{
				// Re-resolves whenever the cached reference fails the null-or-destroyed check, so
				// a released manager is replaced on next access.
				if (s_instance.IsNullOrDestroyed())
				{
					s_instance = Singleton<Manager>.Instance.MgrList.GetMonoIManager<T, IT>();
					if (s_instance.IsNullOrDestroyed())
						s_instance = Singleton<Manager>.Instance.MgrList.AddMonoManager<T>();
				}
				return s_instance;
			}
		}

		/// <summary> 检测MgrList中是否已经有单例管理器 </summary>
		public static bool IsCreatedInstance()
		{
			return !s_instance.IsNullOrDestroyed();
		}
		#endregion
		
		#region 激活/注销
		protected override void onAwake()
		{
			base.onAwake();
			Singleton<Manager>.Instance.MgrFunc.AddManager(this);
		}

		protected override void onDestroy()
		{
			base.onDestroy();
			Singleton<Manager>.Instance.MgrFunc.RemoveManager(this);
		}

		/// <summary> 释放管理器，从MgrList移除该管理器 </summary>
		public virtual void Release()
		{
			// The manager is removed from MgrList and the cache before its GameObject is destroyed,
			// so Instance will not hand back the dying object.
			Singleton<Manager>.Instance.MgrList.RemoveMonoManager<T>();
			// The cache is cleared only when it points at this object, so releasing a second stray
			// instance leaves the cached one in place.
			if (object.ReferenceEquals(s_instance, this))
				s_instance = default(IT);
			GameObject.Destroy(gameObject);
		}

		public virtual void Init()
		{
			// Clear runs first so the subscriptions below start from reset state.
			Clear();
			Register(Event_OpActivity.RecvOpActiDetial, OnRecvOpActiDetail);
			Register(Event_OpActivity.RecvOpActiDo, OnRecvOpActiDo);
			Register(Event_OpActivity.RecvOpActiDoHistory, OnRecvOpActiDoHistory);
			Register(Event_OpActivity.RecvOpActiReward, OnRecvOpActiReward);
			Register(Event_OpActivity.RecvOpActiNotice, OnRecvOpActiNotice);
		}

		protected virtual void OnRecvOpActiNotice(int nEvent, object param)
		{ }

		protected virtual void OnRecvOpActiReward(int nEvent, object param)
		{ }

		protected virtual void OnRecvOpActiDoHistory(int nEvent, object param)
		{ }

		protected virtual void OnRecvOpActiDo(int nEvent, object param)
		{ }

		protected virtual void OnRecvOpActiDetail(int nEvent, object param)
		{ }

		/// <summary>
		/// The base answer is false unless a subclass overrides it.
		/// </summary>
		public virtual bool IsActivityExits()
		{
			return false;
		}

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

		public virtual void OnLogout()
		{ }

		public virtual void OnEnterHall()
		{ }

		public virtual void OnLeaveHall()
		{ }

		public virtual void OnEnterGame()
		{ }

		public virtual void OnLeaveGame()
		{ }

		#endregion
	}
}
