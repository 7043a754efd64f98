using System.Runtime.CompilerServices;

namespace QWLib
{
	/// <summary>
	/// Like SingletonMonoBehaviorNoDestroy, but the first read of Instance creates the component
	/// when none is awake yet: on a GameObject named after T, kept across scene loads.
	/// </summary>
	public abstract class SingletonMonoBehaviorAutoCreateNoDestroy<T> : QWMonoBehaviour where T : SingletonMonoBehaviorAutoCreateNoDestroy<T>
	{
		static T					s_instance;

		[MethodImpl(MethodImplOptions.NoInlining)] protected SingletonMonoBehaviorAutoCreateNoDestroy() {}

		public static T Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if( s_instance.IsNullOrDestroyed() ) {
					// Each T gets its own object, so a manager that deactivates its GameObject
					// (HttpClientManager when idle) does not switch off the others.
					T component = SingletonGameObject.GetObject( typeof( T ).Name ).AddComponent<T>();
					// AddComponent runs Awake, which adopts the component; this covers a host that
					// has not run it yet.
					if( s_instance.IsNullOrDestroyed() ) {
						s_instance = component;
					}
				}
				return s_instance;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool			IsCreatedInstance()	{ return !s_instance.IsNullOrDestroyed(); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onAwake() {
			base.onAwake();
			// The first component is kept and survives scene loads; later ones remove themselves.
			if( s_instance.IsNullOrDestroyed() || s_instance == this ) {
				DontDestroyOnLoad( _gameObject );
				s_instance = this as T;
				Init();
			} else {
				Destroy( this );
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onDestroy() {
			Release();
			base.onDestroy();
			if( s_instance == this ) {
				s_instance = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void	Init() {}
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void		Release() {}
	}
}
