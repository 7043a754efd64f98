using UnityEngine;

namespace QWLib
{
    /// <summary>
    /// Listens for one event of typeEventType and unregisters after the first matching reply, so
    /// each send gets one result.
    /// </summary>
    public class SDKHandle : ISDKHandle
    {
        protected TypeEventType typeEventType;

        /// <summary>
        /// Each handle starts listening as soon as it is made; subclasses pick the event in Init.
        /// </summary>
        public SDKHandle()
        {
            Init();
        }

        protected virtual void Init()
        {
            U3DTypeSDK.Instance.AddEventDelegate(this.typeEventType, this.callback);
        }

        public virtual void doHandle()
        {
        }

        protected virtual void callback(U3DTypeEvent evt)
        {
            // Events of other types are ignored and leave the listener in place.
            if(evt.evtType != this.typeEventType)
            {
                return;
            }
            Debug.Log(string.Format("Recieve call type:{0}", evt.evtType));
            // Derived callbacks run their own handling after this, so the listener is already gone
            // when they report.
            U3DTypeSDK.Instance.RemoveEventDelegate(this.typeEventType);
        }
    }
}
