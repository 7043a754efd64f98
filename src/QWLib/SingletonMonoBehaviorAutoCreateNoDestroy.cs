using System.Runtime.CompilerServices;

namespace QWLib
{
	/// <summary>
	/// A SingletonMonoBehaviorNoDestroy whose first read of Instance creates the component when none
	/// is awake yet: on a GameObject named after T, kept across scene loads.
	/// </summary>
	public abstract class SingletonMonoBehaviorAutoCreateNoDestroy<T> : SingletonMonoBehaviorNoDestroy<T> where T : SingletonMonoBehaviorAutoCreateNoDestroy<T>
	{
		[MethodImpl(MethodImplOptions.NoInlining)] protected SingletonMonoBehaviorAutoCreateNoDestroy() {}

		public static new T Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Each T gets its own object, so a manager that deactivates its GameObject
				// (HttpClientManager when idle) does not switch off the others. AddComponent runs
				// Awake, which adopts the component.
				if( SingletonMonoBehaviorNoDestroy<T>.Instance.IsNullOrDestroyed() ) {
					SingletonGameObject.GetObject( typeof( T ).Name ).AddComponent<T>();
				}
				return SingletonMonoBehaviorNoDestroy<T>.Instance;
			}
		}
	}
}
