/*
 * Base for scene controllers: on awake it takes the static instance if none is set, makes itself
 * MainController's current controller, finds its window manager child and registers onBack with
 * CancelManager, which it unregisters on destroy.
 */
using UnityEngine;

namespace QWLib
{
	public class ControllerBase<T> : QWMonoBehaviour, IController where T : ControllerBase<T>
	{
		private static T s_instance;
		private CancelItem _cancelItem;
		protected SCENE _nextScene;
		protected Transform _coinTrans;
		private IWindowManager _windowMgr;
		public static new T Instance
		{
			get{
				return s_instance;
			}
		}
		public static bool IsCreatedInstance()
		{
			return !s_instance.IsNullOrDestroyed();
		}

		public SCENE nextScene { get {return _nextScene;} }
		public Transform CoinTrans { get {return _coinTrans;} }
		public IWindowManager windowMgr{ get { return _windowMgr; } }
		protected override void onAwake()
		{
			base.onAwake();

			// Only the first awakened controller is kept as the instance; later ones still do the
			// registration below but never replace it.
			if (null == s_instance)
			{
				s_instance = this as T;
			}
			if (MainController.Instance != null)
			{
				MainController.Instance.curController = this;
			}

			_windowMgr = UITools.findChild<WindowManager>(_transform, "Windows/WindowMgr", false);
			_cancelItem = CancelManager.Instance.Register(onBack, false);
		}
		protected override void onDestroy()
		{
			base.onDestroy();

			// Guarded so teardown skips CancelManager when IsCreatedInstance reports it is not
			// there.
			if (CancelManager.IsCreatedInstance())
			{
				CancelManager.Instance.UnRegister(_cancelItem);
			}
		}
		protected virtual void onBack()
		{
			MainController.Instance.quitGame(true);
		}
	}
}
