/*
 * Base for managers that live as MonoBehaviour components. Instance finds or creates the component
 * through MgrList's MonoBehaviour registry and caches it per closed generic type. Waking
 * subscribes the component to MgrFunc's broadcasts, and destruction unsubscribes it. Release
 * removes it from the registry, drops the cache and destroys its GameObject; the event methods are
 * empty hooks to override.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using ValbeRo;

namespace QWLib
{
    public class MonoManagerBase<T, IT> : QWMonoBehaviour, IManager where T : QWMonoBehaviour, IManager, IT
    {
        static IT s_instance = default(IT);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCreatedInstance() { return !Extension.IsNullOrDestroyed(s_instance); }
        public static IT Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike ManagerBase, the cache is not compared with the registry entry; it is
                // refreshed only once it is null or destroyed, for example after Release cleared
                // it.
                if (Extension.IsNullOrDestroyed(s_instance))
                {
                    s_instance = (IT)Singleton<Manager>.Instance.MgrList.GetMonoIManager<T, IT>();
                    if (Extension.IsNullOrDestroyed(s_instance))
                    {
                        // AddMonoManager returns null while MgrList has no root, so Instance stays
                        // default until MgrList.Init has run.
                        s_instance = Singleton<Manager>.Instance.MgrList.AddMonoManager<T>();
                    }
                }
                return s_instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onAwake()
        {
            base.onAwake();
            Singleton<Manager>.Instance.MgrFunc.AddManager(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onDestroy()
        {
            base.onDestroy();
            Singleton<Manager>.Instance.MgrFunc.RemoveManager(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void Init() { this.Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void Release()
        {
            Singleton<Manager>.Instance.MgrList.RemoveMonoManager<T>();
            // The cache is cleared only when it points at this object, so releasing a different
            // instance leaves the cached one in place.
            if (object.ReferenceEquals(s_instance, this))
            {
                s_instance = default(IT);
            }

            // Unity destroys the GameObject later in the frame; the MgrFunc subscription is
            // removed in onDestroy, not here.
            GameObject.Destroy(this.gameObject);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void Clear() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnConnect(ServInfo serv) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnDisconnect(ServInfo serv) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnConnectFailed(ServInfo serv) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnLogin() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnLogout() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnEnterHall() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnLeaveHall() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnEnterGame() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void OnLeaveGame() { }
    }
}
