using System.Runtime.CompilerServices;

namespace QWLib
{
    /// <summary>
    /// Lazily created single instance of a plain class: the first read of Instance creates T and
    /// then runs its Init, so a subclass sets itself up in an Init override.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        static T s_instance;

        public static T Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (s_instance == null)
                {
                    // Stored before Init, so an Init that reads Instance gets this object and does
                    // not create a second one.
                    s_instance = new T();
                    s_instance.Init();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// True once Instance has been read; it never creates the instance itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCreatedInstance() { return s_instance != null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Init() { }
    }

    /// <summary>
    /// The same lazily created single instance, handed out as the interface IT.
    /// </summary>
    public class Singleton<T, IT> where T : Singleton<T, IT>, IT, new()
    {
        static T s_instance;

        public static IT Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (s_instance == null)
                {
                    s_instance = new T();
                    s_instance.Init();
                }
                return s_instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCreatedInstance() { return s_instance != null; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Init() { }
    }
}
