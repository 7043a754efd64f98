/*
 * Four abstract base classes give a MonoBehaviour subclass one static instance: the first object
 * whose onAwake runs is stored and gets Init, and each later one destroys its own component. The
 * SingletonMonoBehavior pair counts awakened objects and clears the static reference only when
 * that count reaches zero on destroy. The NoDestroy pair instead keeps the stored object's
 * GameObject across scene loads with DontDestroyOnLoad and never clears the field. The
 * two-parameter forms expose Instance as IT. SingletonGameObject finds or creates a GameObject by
 * name.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QWLib {
	public abstract class SingletonMonoBehavior<T> : QWMonoBehaviour where T: SingletonMonoBehavior<T> {
		static T					s_instance;
		/// <summary>
		/// Counts every awakened object, duplicates included. For example, the original awakes (1),
		/// a duplicate awakes and destroys itself (2), the duplicate's onDestroy gives 1 so the
		/// reference stays, and the original's onDestroy gives 0 and clears it.
		/// </summary>
		static int					instance_count;		// シーン遷移の瞬間だけ存在し、すぐに消滅するインスタンスが存在するため、その対策として入れておく

		// constructor
		[MethodImpl(MethodImplOptions.NoInlining)] protected SingletonMonoBehavior() {}

		// getter
		public static T		Instance	{ [MethodImpl(MethodImplOptions.NoInlining)] get{ return s_instance; } }


		// クラスが新規生成されたときの初期化
		// リリースされたときは、Release メソッドで処理される
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onAwake() {
			base.onAwake();
			// 複数アクティブな同タイプのシングルトンは、シーンによって削除される可能性がある
			// 最初に生成されたものをインスタンスとして採用し、2番目以降に生成されたものは、ただちに破棄する
			if( s_instance == null ) {
				// The constraint makes this a T, so the cast does not yield null here.
				s_instance = this as T;
				Init();
			} else {
				// Destroys only this component, not its GameObject. The counter below still
				// increments, so the duplicate's later onDestroy decrement stays balanced.
				Destroy( this );
			}
			instance_count ++;
		}


		// インスタンスが生成されているか
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool		IsCreatedInstance()	{ return !s_instance.IsNullOrDestroyed(); }


		// クラスが破棄されたときの処理
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onDestroy() {
			// Runs for every destroyed object, including duplicates that never ran Init, and
			// before base.onDestroy.
			Release();
			base.onDestroy();
			instance_count --;
			// Only the last live counted object clears the reference, so a duplicate's destruction
			// leaves the kept instance reachable.
			if( instance_count == 0 ) {
				s_instance = null;
			}
		}

		// この時点で MonoBehavior の props を触るのは NG
		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void	Init() {}

		// onDestroy が呼び出されたタイミングで同時に呼び出される
		// dependencyDestroyTarget 属性によって、onDestroy の呼ばれる順番が決定される
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void		Release() {}
	}

	/// <summary>
	/// T must derive from this class and implement IT, so Instance can hand out the interface type.
	/// </summary>
	public abstract class SingletonMonoBehavior<T, IT> : QWMonoBehaviour where T: SingletonMonoBehavior<T, IT>, IT {
		static T					s_instance;
		static int					instance_count;		// シーン遷移の瞬間だけ存在し、すぐに消滅するインスタンスが存在するため、その対策として入れておく

		// constructor
		[MethodImpl(MethodImplOptions.NoInlining)] protected SingletonMonoBehavior() {}

		// getter
		public static IT		Instance	{ [MethodImpl(MethodImplOptions.NoInlining)] get{ return s_instance; } }
    
    
		// クラスが新規生成されたときの初期化
		// リリースされたときは、Release メソッドで処理される
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onAwake() {
			base.onAwake();
			// 複数アクティブな同タイプのシングルトンは、シーンによって削除される可能性がある
			// 最初に生成されたものをインスタンスとして採用し、2番目以降に生成されたものは、ただちに破棄する
			if( s_instance.IsNullOrDestroyed() ) {
				// This branch is also taken when the field still points at a destroyed object,
				// because the test above uses IsNullOrDestroyed rather than the == null of the
				// one-parameter class.
				s_instance = this as T;
				Init();
			} else {
				Destroy( this );
			}
			instance_count ++;
		}
    
    
		// インスタンスが生成されているか
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool		IsCreatedInstance()	{ return !s_instance.IsNullOrDestroyed(); }
    
    
		// クラスが破棄されたときの処理
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onDestroy() {
			Release();
			base.onDestroy();
			instance_count --;
			// Using <= and resetting to zero keeps the counter from going negative if destroys
			// outnumber awakes.
			if( instance_count <= 0 ) {
				instance_count = 0;
				s_instance = default(T);
			}
		}

		// この時点で MonoBehavior の props を触るのは NG
		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void	Init() {}

		// onDestroy が呼び出されたタイミングで同時に呼び出される
		// dependencyDestroyTarget 属性によって、onDestroy の呼ばれる順番が決定される
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void		Release() {}
	}

	// アクティブシーンが差し替わっている間もずっと生きている MonoBehavior。
	// シーン遷移だけを座とする MonoBehavior は重複することがなく、シーン遷移で必ず破棄されるため、
	// instance_count などの状態管理が不要。
	public abstract class SingletonMonoBehaviorNoDestroy<T> : QWMonoBehaviour where T: SingletonMonoBehaviorNoDestroy<T> {
		/// <summary>
		/// onDestroy never resets this, so after destruction Instance can still return the
		/// destroyed object; IsCreatedInstance tells the cases apart.
		/// </summary>
		static T					s_instance;

		// constructor
		[MethodImpl(MethodImplOptions.NoInlining)] protected SingletonMonoBehaviorNoDestroy() {}

		// getter
		public static T	Instance				{ [MethodImpl(MethodImplOptions.NoInlining)] get{ return s_instance; } }

		// インスタンスが生成されているか
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool			IsCreatedInstance()	{ return !s_instance.IsNullOrDestroyed(); }

		// クラスが新規生成されたときの初期化
		// リリースされたときは、Release メソッドで処理される
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onAwake() {
			base.onAwake();
			// 複数アクティブな同タイプのシングルトンは、シーンによって削除される可能性がある
			// 最初に生成されたものをインスタンスとして採用し、2番目以降に生成されたものは、ただちに破棄する
			if( s_instance == null ) {
				// Called before storing the instance, so the kept object's GameObject is not
				// unloaded with the scene.
				DontDestroyOnLoad( _gameObject );
				s_instance = this as T;
				Init();
			} else {
				// Removes only the duplicate component; its GameObject stays in the scene.
				Destroy( this );
			}
		}

		// クラスが破棄されたときの処理
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onDestroy() {
			// No counting here: the field is left as is.
			Release();
			base.onDestroy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void	Init() {}
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void		Release() {}
	}

	// アクティブシーンが差し替わっている間もずっと生きている MonoBehavior。
	// シーン遷移だけを座とする MonoBehavior は重複することがなく、シーン遷移で必ず破棄されるため、
	// instance_count などの状態管理が不要。
	public abstract class SingletonMonoBehaviorNoDestroy<T, IT> : QWMonoBehaviour where T: class, IT {
		/// <summary>
		/// Held as IT, so onAwake tests it with IsNullOrDestroyed. onDestroy never
		/// clears this field, so IsCreatedInstance is what tells whether the held object has been
		/// destroyed.
		/// </summary>
		static IT					s_instance;
 
 		// constructor
		[MethodImpl(MethodImplOptions.NoInlining)] protected SingletonMonoBehaviorNoDestroy() {}

		// getter
		public static IT			Instance				{ [MethodImpl(MethodImplOptions.NoInlining)] get{ return s_instance; } }

		// インスタンスが生成されているか
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool			IsCreatedInstance()	{ return !s_instance.IsNullOrDestroyed(); }

		// クラスが新規生成されたときの初期化
		// リリースされたときは、Release メソッドで処理される
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onAwake() {
			base.onAwake();
			// 複数アクティブな同タイプのシングルトンは、シーンによって削除される可能性がある
			// 最初に生成されたものをインスタンスとして採用し、2番目以降に生成されたものは、ただちに破棄する
			if( s_instance.IsNullOrDestroyed() ) {
				DontDestroyOnLoad( _gameObject );
				// The T reference is stored through its IT implementation.
				s_instance = this as T;
				Init();
			} else {
				Destroy( this );
			}
		}

		// クラスが破棄されたときの処理
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void onDestroy() {
			Release();
			base.onDestroy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)] protected virtual void	Init() {}
		[MethodImpl(MethodImplOptions.NoInlining)] public virtual void		Release() {}
	}


	/// <summary>
	/// Finds or creates a named GameObject to host singleton components.
	/// </summary>
	internal class SingletonGameObject {

		// constructor
		[MethodImpl(MethodImplOptions.NoInlining)] public SingletonGameObject() {}


		[MethodImpl(MethodImplOptions.NoInlining)] public static GameObject GetObject( string name = "" ) {
			string	n;
			// An empty or default name falls back to the shared host name below.
			if( name.IsNullOrEmpty() ) {
				// GameObject にアタッチされず、インスタンス化のみされた SingletonMonoBehavior の場合は、
				// 対象がシーンにないため、特定の名前の GameObject を作ってシーンにぶらさげる。
				// シーンにアタッチされたものはこの名前以外の GameObject が生成され、
				// それ以外のケースではこの GameObject にぶらさげられる
				n = "SingletonObject";
			} else {
				n = name;
			}

			// GameObject.Find only returns an active object; an inactive one with this name is not
			// found, and a new one is made.
			GameObject		n_gameObject = GameObject.Find( n );

			if( n_gameObject.IsNullOrDestroyed() ) {
				// The new object is placed in the active scene, and later calls with the same name
				// find it.
				n_gameObject = new GameObject( n );
			}

			return n_gameObject;
		}
	}
}
