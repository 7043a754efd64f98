/*
 * Gives plain, non-MonoBehaviour manager classes a per-type singleton stored in the shared Manager
 * registry, plus empty virtual lifecycle and connection hooks to override. Instance looks the
 * object up in MgrList and caches it in a static field. When the registry has none, Instance
 * creates and initializes one through AddManager. Each new instance subscribes itself to MgrFunc,
 * so its hooks receive broadcast events.
 */
using System.Runtime.CompilerServices;
using ValbeRo;

namespace QWLib
{
    public class ManagerBase<T, IT> : IManager
        where T : class, IT, IManager, new()
    {
        /// <summary>
        /// One cache per closed generic type ManagerBase&lt;T, IT&gt;; Instance checks it against
        /// the registry on every read, so it is only a shortcut.
        /// </summary>
        static IT s_instance = default(IT);
        public static IT Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Re-fetch when the cache is empty or destroyed, or when the registry now holds a
                // different object, for example after MgrList.Clear emptied the registry.
                if (Extension.IsNullOrDestroyed(s_instance)
                    || !ReferenceEquals(s_instance, Singleton<Manager>.Instance.MgrList.GetIManager<T, IT>()))
                {
                    s_instance = (IT)Singleton<Manager>.Instance.MgrList.GetIManager<T, IT>();
                    if (Extension.IsNullOrDestroyed(s_instance))
                    {
                        // Nothing registered: AddManager constructs T, stores it and calls Init
                        // before it is returned here.
                        s_instance = Singleton<Manager>.Instance.MgrList.AddManager<T>();
                    }
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Reads only the cached field, so it never creates an instance and can be false right
        /// before Instance would create one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCreatedInstance() { return !Extension.IsNullOrDestroyed(s_instance); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManagerBase()
        {
            // Registers for event fan-out, as MonoManagerBase does when it wakes; the finalizer
            // below removes it again.
            Singleton<Manager>.Instance.MgrFunc.AddManager(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~ManagerBase()
        {
            Singleton<Manager>.Instance.MgrFunc.RemoveManager(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Create() { }

        /// <summary>
        /// Init resets by calling Clear, so overrides that call base.Init start from a cleared
        /// manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void Init() { Clear(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        virtual public void Release() { }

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
