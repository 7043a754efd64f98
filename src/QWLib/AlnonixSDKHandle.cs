/*
 * Builds a purchase payload from an AlnonixItem, passes it to U3DTypeSDK, and turns the SDK's
 * string reply into an AlnonixResultType for the stored callback. The base constructor runs Init,
 * which listens for EVENT_ALNONIX_RESULT, and the base callback then drops that listener, so each
 * handle takes one reply.
 */
using UnityEngine;

namespace QWLib
{
    /// <summary>
    /// Sends one purchase through the native SDK and maps its "pay_result" reply onto the caller's
    /// callback; setAlnonixData must run before doHandle.
    /// </summary>
    public class AlnonixSDKHandle : SDKHandle
    {
        AlnonixItem alnonixItem = null;

        AlnonixResultFunc func = null;

        /// <summary>
        /// Sets the event type before base.Init registers the listener; in the other order the
        /// delegate would be added under the default TypeEventType.
        /// </summary>
        protected override void Init()
        {
            this.typeEventType = TypeEventType.EVENT_ALNONIX_RESULT;
            base.Init();
        }

        public void setAlnonixData(AlnonixItem alnonixItem, AlnonixResultFunc func = null)
        {
            this.alnonixItem = alnonixItem;
            this.func = func;
        }

        public override void doHandle()
        {
            base.doHandle();
            // The data is built at send time, so a later setAlnonixData changes what the next
            // doHandle sends.
            U3DTypeBaseData alnonixData = this.getAlnonixData(alnonixItem);
            U3DTypeSDK.Instance.AlnonixItem(alnonixData);
        }

        protected override void callback(U3DTypeEvent evt)
        {
            base.callback(evt);
            string result = evt.evtData.GetData("pay_result");
            string failReason = evt.evtData.GetData("pay_result_reason");

            this.onResult(result, failReason);
        }

        /// <summary>
        /// Converts a price to whole cents, rounding down: 6.5 gives 650 and 0.999 gives 99.
        /// </summary>
        private int toPrice(float num)
        {
            return Mathf.FloorToInt(num * 100f);
        }

        /// <summary>
        /// Both price fields get the same cent value and the count is fixed at 1. Web mode sends
        /// the page URL as bill_number with a fixed channel and isGameOrder "true", while native
        /// mode sends the order id and the client's own isGameOrder flag as a string.
        /// </summary>
        private U3DTypeBaseData getAlnonixData(AlnonixItem alnonixItem)
        {
            int price = this.toPrice(alnonixItem.price);
            U3DTypeBaseData alnonixData = new U3DTypeBaseData();
            alnonixData.SetData("real_price", price);
            alnonixData.SetData("orgin_price", price);
            alnonixData.SetData("discount", string.Empty);

            alnonixData.SetData("recharge_id", alnonixItem.rechargeId.ToString());
            alnonixData.SetData("item_name", alnonixItem.name);
            alnonixData.SetData("item_desc", alnonixItem.description);
            alnonixData.SetData("item_count", 1);
            if(!alnonixItem.isWebMode)
            {
                alnonixData.SetData("bill_number", alnonixItem.orderid);
                alnonixData.SetData("isGameOrder", MonoManagerBase<ClientManager, IClientManager>.Instance.client.isGameOrder.ToString());
            }
            else
            {
                alnonixData.SetData("bill_number", alnonixItem.webUrl);
                alnonixData.SetData("payChannel", "iapppay_web");
                alnonixData.SetData("isGameOrder", "true");
            }
            
            // The same itemId fills both the server and the local item id.
            alnonixData.SetData("item_server_id", alnonixItem.itemId);
            alnonixData.SetData("item_local_id", alnonixItem.itemId);
            alnonixData.SetData("product_id", alnonixItem.productId);
            return alnonixData;
        }

        /// <summary>
        /// Only "0" (Fail, with the SDK's reason), "2" (Cancel) and "1" (Succ) reach func; any
        /// other string, or a null func, produces no call.
        /// </summary>
        private void onResult(string result, string failReason)
        {
            AlnonixResultType type;
            if(result == "0")
            {
                type = AlnonixResultType.Fail;
                if(func != null)
                {
                    func(type, failReason);
                }
            }
            else if(result == "2")
            {
                type = AlnonixResultType.Cancel;
                if(func != null)
                {
                    func(type, string.Empty);
                }
            }
            else if(result == "1")
            {
                type = AlnonixResultType.Succ;
                if(func != null)
                {
                    func(type, string.Empty);
                }
            }
        }
    }
}
