/*
 * Runs an iOS purchase through string callbacks. onRecvOrderID parses the order reply into the
 * current item, then onAlnonix either opens a web page for web-mode items or checks that a product
 * id exists. Later callbacks report the transaction outcome and route it to the base class's
 * onSucc, onCancel, onFailed or onTimeout. Most of them hide the wait window on the way. Every
 * step reads the shared _curAlnonixItem, and a null item stops the flow.
 */
using UnityEngine;
using QWData;
using QWLib;
using System;
using Beebyte.Obfuscator;
using UnityEngine.UI;
using ValbeRo;

namespace QWLib
{
    public class AlnonixIos : AlnonixBase
    {
        public AlnonixIos()
        {
            
        }

        /// <summary>
        /// Builds the order-id URL from the current item and logs the request. It returns false
        /// only when there is no current item.
        /// </summary>
        protected override bool getOrderId()
        {
            if (_curAlnonixItem == null)
                return false;

            string url = _curAlnonixItem.getOrderidUrl(ManagerBase<URLManager, IURLManager>.Instance.GetAlnonixOrderidUrl());
            
            Singleton<LogManager, ILogManager>.Instance.reqOrder(alnonixItem);

            return true;
        }

        [SkipRename]
        private void onRecvOrderID(string result)
        {
            Debug.Log("onGetOrderId:" + result);

            // errorMsg starts as a default localized message. parseOrderid can replace it through
            // its out parameter, so a parse failure shows the item's own message, while an empty
            // result or missing item shows the default.
            string errorMsg = LanguageManager.getValueEx(10030022);
            if (string.IsNullOrEmpty(result) || _curAlnonixItem == null || !_curAlnonixItem.parseOrderid(result, out errorMsg))
            {
                // The flow ends here, so the InTuzing flag is cleared and the wait window is
                // hidden before the error is shown.
                MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.InTuzing = false;

                WaitWindow.Instance.hide();

                MessageNotify.Instance.showMessageNotify(errorMsg, null);
                return;
            }

            onAlnonix();
        }

        /// <summary>
        /// Runs the base step first. It returns true when the item is handled as a web page or has
        /// a product id. A missing item or an empty product id is reported as an Unkown failure and
        /// returns false.
        /// </summary>
        protected override bool onAlnonix()
        {
            base.onAlnonix();

            if (Extension.IsNullOrDestroyed(_curAlnonixItem))
            {
                onFailed(AlnonixFailedType.Unkown, string.Empty);
                return false;
            }

            if (_curAlnonixItem.isWebMode)
            {
                // For a web-mode item, the purchase goes on in the browser view, so the wait
                // window is hidden and no product id is needed.
                MonoManagerBase<BrowersManager, IBrowersManager>.Instance.showWebView(_curAlnonixItem.webUrl);

                WaitWindow.Instance.hide();

                return true;
            }

            if (string.IsNullOrEmpty(_curAlnonixItem.productId))
            {
                onFailed(AlnonixFailedType.Unkown,string.Empty);
                return false;
            }

            return true;
        }

        [SkipRename]
        private void onTransactionCompleted(string data)
        {
            // An empty transaction payload counts as an Sdk failure.
            if (string.IsNullOrEmpty(data))
            {
                onFailed(AlnonixFailedType.Sdk,string.Empty);
                return;
            }

            if (_curAlnonixItem == null)
                return;

            // Prepares a callback request carrying the current order id and the user's uin.
            HttpGetMode mode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetAlnonixCallbackUrl(), string.Empty);
            mode.AddParam("orderid", _curAlnonixItem.orderid, true);
            mode.AddParam("uid", DataModule<DataUser>.Instance.uin.ToString(), true);

        }

        [SkipRename]
        private void onCheckTransactionDone(string result)
        {
            WaitWindow.Instance.hide();

            if (string.IsNullOrEmpty(result))
            {
                onFailed(AlnonixFailedType.IOSTransaction, string.Empty);
                return;
            }

            onSucc();
        }

        /// <summary>
        /// Maps an HTTP result to an outcome: Succ to success, TimeOut to timeout, and any other
        /// result to an Unkown failure.
        /// </summary>
        private void onSendCheck(HttpResult ret, string result)
        {
           if(ret == HttpResult.Succ)
           {
               onSucc();
           }
           else if(ret == HttpResult.TimeOut)
           {
               onTimeout();
           }
           else
           {
               onFailed(AlnonixFailedType.Unkown, string.Empty);
           }
        }

        [SkipRename]
        private void onTransactionFailed(string data)
        {
            // Convert.ToInt32 throws on text that is not an integer, and null gives 0. Code -1
            // does nothing, 2 cancels, and 0, 1, 3 and 4 fail. Any other value is ignored.
            int type = Convert.ToInt32(data);

            switch (type)
            {
                case -1:
                    {
                        //有未完成的充值请求
                    }
                    break;

                case 0:
                    {
                        //不允许应用内支付或者支付失败
                        onFailed(AlnonixFailedType.Unkown,string.Empty);
                    }
                    break;

                case 1:
                    {
                        //商品无法获取
                        onFailed(AlnonixFailedType.Unkown, string.Empty);
                    }
                    break;

                case 2:
                    {
                        //用户取消购买
                        onCancel();
                    }
                    break;

                case 3:
                    {
                        //内购请求失败
                        onFailed(AlnonixFailedType.Unkown,string.Empty);
                    }
                    break;

                case 4:
                    {
                        //商品列表为空
                        onFailed(AlnonixFailedType.Unkown, string.Empty);
                    }
                    break;
            }

        }

        [SkipRename]
        private void OnAlnonixResult(string strCode)
        {
            WaitWindow.Instance.hide();

            // If strCode does not parse, TryParse sets result to 0, which is Fail, not -1. Only
            // the exact text "-1" returns early. So "abc" shows the failure message.
            int result = -1;
            int.TryParse(strCode, out result);

            if (result == -1)
                return;

            // Values outside 0–3 match no case and do nothing beyond hiding the wait window.
            AlnonixResult buyResult = (AlnonixResult)result;
            switch (buyResult)
            {
                case AlnonixResult.Fail:
                    {
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10030003), null);

                        onFailed(AlnonixFailedType.Sdk,string.Empty);
                    }
                    break;
                case AlnonixResult.Tuzisuccess_AttestationFailure:
                    {
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10030023), null);

                        onFailed(AlnonixFailedType.Sdk,string.Empty);
                    }
                    break;
                case AlnonixResult.Cancel:
                    {
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10030004), null);

                        onCancel();
                    }
                    break;
                case AlnonixResult.Sucess:
                    {
                        //成功
                        MessageNotify.Instance.showMessageNotify(LanguageManager.getValueEx(10030002), null);

                        onSucc();
                    }
                    break;
            }
        }

        /// <summary>
        /// The cast in OnAlnonixResult depends on these integer values matching the codes the
        /// caller sends.
        /// </summary>
        public enum AlnonixResult
        {
            /// <summary>支付失败</summary>
            Fail = 0,
            /// <summary>支付成功，但验证失败</summary>
            Tuzisuccess_AttestationFailure = 1,
            /// <summary>取消支付</summary>
            Cancel = 2,
            /// <summary>支付成功</summary>
            Sucess = 3
        }
    }
}
