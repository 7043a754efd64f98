/*
 * Drives SDK initialization: doHandle asks the type SDK to init, and the EVENT_INIT_FINISH
 * callback adds a type SDK log writer to the log manager and then notifies SdkManager.
 */
using UnityEngine;
using QWLib;
using QWData;
using typeSDK;

namespace QWLib {
	public class InitSDKHandle : SDKHandle {
		protected override void Init () {
			typeEventType = TypeEventType.EVENT_INIT_FINISH;
			base.Init ();
		}

		protected override void callback (U3DTypeEvent evt){
			base.callback (evt);
			Singleton<LogManager, ILogManager>.Instance.addEventWriter(new typeSdkLogWriter());
			SdkManager.Instance.InitSdKSucc();
		}

		public override void doHandle () {
			base.doHandle ();
			U3DTypeSDK.Instance.InitSDK();
		}
	}
}
