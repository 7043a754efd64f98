/*
 * Base for purchase components. alnonix starts the flow: it checks AccountManger.CanRecharge,
 * builds and initializes a fresh AlnonixItem, and sends an HTTP GET for an order id with
 * onGetOrderId as the callback. A parsed order hands control to the virtual onAlnonix, where
 * subclasses continue. Request or parse failures instead log, clear InTuzing and show a message.
 * _curAlnonixItem is shared by every step and read through alnonixItem for logging, so it must
 * stay set until onFinish clears it.
 */
using System;

using QWData;
using ValbeRo;

namespace QWLib
{
    /// <summary>
    /// Drives one purchase: validate, build a AlnonixItem, request an order id, then end in exactly
    /// one of the onTimeout/onFailed/onSucc/onCancel paths, each of which destroys this component.
    /// </summary>
    public abstract class AlnonixBase : QWMonoBehaviour, IAlnonix
    {
        protected AlnonixItem _curAlnonixItem;
        protected RechargeItem _rechargeItem;
        protected bool _inited = false;

        public AlnonixItem alnonixItem
        {
            get { return _curAlnonixItem; }
        }

        public RechargeItem rechargeItem
        {
            get
            {
                return _rechargeItem;
            }
        }

        /// <summary>
        /// Returns true once the order request has been sent, not when an order exists; the wait
        /// window shown here is hidden again in onGetOrderId.
        /// </summary>
        public bool alnonix(RechargeItem rechargeItem)
        {
            bool ret = false;
            _rechargeItem = rechargeItem;
            ret = checkRecharge(_rechargeItem.id);
            if (ret)
            {
                WaitWindow.Instance.show();
            }
            return ret;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        protected virtual int init()
        { 
            return 1;
        }

        /// <summary>
        /// 开始兔子
        /// </summary>
        /// <param name="rechargeId"></param>
        /// <returns></returns>
        private bool checkRecharge(uint rechargeId)
        {
            bool ret = false;
            if (ManagerBase<AccountManger, IAccountManger>.Instance.CanRecharge())
            {
                ret = creatOrder();
            }         
            return ret;
        }

        /// <summary>
        /// 下单
        /// </summary>
        /// <returns></returns>
        private bool creatOrder()
        {
            bool ret = false;
            // The do/while(false) block lets a failed init break out with ret still false; each
            // call replaces any previous item.
            do 
            {
                _curAlnonixItem = new AlnonixItem();
                if (!_curAlnonixItem.init(_rechargeItem))
                {
                    break;
                }
                ret = getOrderId();
            } while (false);

            return ret;
        }

        /// <summary>
        /// 请求订单Id
        /// </summary>
        /// <returns></returns>
        protected virtual bool getOrderId()
        {
            string url;
            if (_curAlnonixItem == null)
            {
                return false;
            }
            else
            {
                url = _curAlnonixItem.getOrderidUrl(ManagerBase<URLManager, IURLManager>.Instance.GetAlnonixOrderidUrl());
            }
            // Returns true as soon as the GET is queued with 30 and onGetOrderId; the order log
            // entry is written after the request is sent.
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 30, onGetOrderId);
            Singleton<LogManager, ILogManager>.Instance.reqOrder(alnonixItem);
            return true;
        }

        /// <summary>
        /// 请求订单Id回调
        /// </summary>
        /// <param name="ret"></param>
        /// <param name="result"></param>
        protected void onGetOrderId(HttpResult ret, string result)
        {
            UnityEngine.Debug.Log("onGetOrderId:" + result);
            WaitWindow.Instance.hide();
            string errorMsg;
            // Only a Succ HTTP result is parsed; any other result calls SwitchRechargeIndex before
            // reporting the default message.
            if (ret == HttpResult.Succ)
            {
                // Default message, kept when _curAlnonixItem is null; parseOrderid overwrites it with
                // its own.
                errorMsg = LanguageManager.getValueEx(10030022);
                if (_curAlnonixItem != null && _curAlnonixItem.parseOrderid(result, out errorMsg))
                {
                    onAlnonix();
                    return;
                }
            }
            else
            {
                ManagerBase<URLManager, IURLManager>.Instance.SwitchRechargeIndex();
                errorMsg = LanguageManager.getValueEx(10030022);
            }
            // Every failure branch reaches here: clear InTuzing, log the chosen message and show
            // it; onFinish is not called on this path.
            MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.InTuzing = false;
            Singleton<LogManager, ILogManager>.Instance.reqOrderFailed(alnonixItem, errorMsg);
            MessageNotify.Instance.showMessageNotify(errorMsg, null);
        }


        /// <summary>
        /// Hook called after a successful parse; the base only logs the start and returns false,
        /// and onGetOrderId does not read the return value.
        /// </summary>
        protected virtual bool onAlnonix()
        {
            Singleton<LogManager, ILogManager>.Instance.alnonixStart(alnonixItem);
            return false;
        }

        /// <summary>
        /// Clears InTuzing and destroys this component; onFinish calls it last, after the item is
        /// released.
        /// </summary>
        public virtual void Release()
        {
            MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.InTuzing = false;
            UnityEngine.Object.Destroy(this);
        }

        #region 状态处理
        /// <summary>
        /// Each outcome logs its own event, shows its own text id and passes a matching STATUS to
        /// onFinish, which must run only once per purchase.
        /// </summary>
        protected void onTimeout()
        {
            Singleton<LogManager, ILogManager>.Instance.alnonixFailed(alnonixItem, AlnonixFailedType.TimeOut, string.Empty);
            string strErroMsg = LanguageManager.getValueEx(10030024);
            MessageNotify.Instance.showMessageNotify(strErroMsg, null);
            onFinish(AlnonixItem.STATUS.TimeOut);
        }

        /// <summary>
        /// failReason defaults to empty and goes only to the log; the user always sees text 2069.
        /// </summary>
        protected void onFailed(AlnonixFailedType type, string failReason = "")
        {
            Singleton<LogManager, ILogManager>.Instance.alnonixFailed(alnonixItem, type,failReason);
            string strErroMsg = LanguageManager.getValueEx(2069);
            MessageNotify.Instance.showMessageNotify(strErroMsg, null);
            onFinish(AlnonixItem.STATUS.Error);
        }

        protected void onSucc()
        {
            Singleton<LogManager, ILogManager>.Instance.alnonixSucc(alnonixItem);
            string strErroMsg = LanguageManager.getValueEx(2068);
            MessageNotify.Instance.showMessageNotify(strErroMsg, null);
            onFinish(AlnonixItem.STATUS.Succ);
            // Runs after onFinish; _rechargeItem is still set because onFinish only clears
            // _curAlnonixItem. Only NovicePackage and VipPackage purchases send ReqAlnonixResult
            // with the item id.
            if (_rechargeItem.type == RechargeType.NovicePackage || _rechargeItem.type == RechargeType.VipPackage)
            {
                QWPacket.ReqAlnonixResult.sendRequest(_rechargeItem.id);
            }
        }

        protected void onCancel()
        {
            Singleton<LogManager, ILogManager>.Instance.alnonixCancel(alnonixItem);
            string strErroMsg = LanguageManager.getValueEx(10030025);
            MessageNotify.Instance.showMessageNotify(strErroMsg, null);
            onFinish(AlnonixItem.STATUS.Canecel);
        }

        /// <summary>
        /// Shared end of every outcome. _curAlnonixItem must still be set here; it is nulled
        /// afterwards, so a second outcome would throw.
        /// </summary>
        void onFinish(AlnonixItem.STATUS status)
        {
            _curAlnonixItem.status = status;
            _curAlnonixItem.Release();
            _curAlnonixItem = null;
            Release();
        }
        #endregion
    }
}
