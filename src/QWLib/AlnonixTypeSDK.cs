/*
 * A purchase component that hands the current item to an AlnonixSDKHandle and turns the handle's
 * reply into the base class's success, failure or cancel steps. onAlnonix returns false without
 * starting a purchase when SdkManager's Sdk is null or destroyed.
 */
using QWLib;
using UnityEngine;
namespace QWLib
{
    public class AlnonixTypeSDK : AlnonixBase
    {
        protected override bool onAlnonix()
        {
            base.onAlnonix();

            if (Extension.IsNullOrDestroyed(MonoManagerBase<SdkManager, ISdkManager>.Instance.Sdk))
            {
                return false;
            }

            AlnonixSDKHandle handle = new AlnonixSDKHandle();
            // The handle reports back through onAlnonixResult, which reads _curAlnonixItem again
            // for its log line.
            handle.setAlnonixData(_curAlnonixItem, this.onAlnonixResult);
            handle.doHandle();

            return true;
        }
        protected void onAlnonixResult(AlnonixResultType type, object param)
        {
            WaitWindow.Instance.hide();
            Debug.Log("rechargeId:" + _curAlnonixItem.rechargeId + " price:" + _curAlnonixItem.price + "  has pay " + type);

            switch (type)
            {
                case AlnonixResultType.Succ:
                    onSucc();
                    break;
                case AlnonixResultType.Failed:
                    // Failures are tagged TypeSdk with param's text as the reason, so param must
                    // be non-null here.
                    onFailed(AlnonixFailedType.TypeSdk, param.ToString());
                    break;
                case AlnonixResultType.Cancel:
                    onCancel();
                    break;
                // Any other result leaves the purchase without a success, failure or cancel call.
                default:
                    break;
            }
        }
    }
}
