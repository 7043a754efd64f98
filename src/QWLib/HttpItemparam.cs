/*
 * Extends HttpItem so results reach a callback that also receives a caller-supplied object, handed
 * back unchanged with every result. Its init stores the callback and object, then starts a plain
 * request through the base init with no base callback, so only the parameterised callback fires.
 * update and ParseHttpRet are not virtual in HttpItem, so this class declares its own copies.
 * These copies run only when the item is called through an HttpItemparam reference; through an
 * HttpItem reference the base versions run.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class HttpItemparam : HttpItem
    {
        /// <summary>
        /// Receives each result together with _param; it is checked with
        /// Extension.IsNullOrDestroyed before every call.
        /// </summary>
        protected onHttpCallbackParam _onParamFunc;
        /// <summary>
        /// Opaque value passed back to _onParamFunc, letting one callback tell several requests
        /// apart.
        /// </summary>
        protected System.Object _param;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HttpItemparam() : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onRecvData()
        {
            //接收reponse成功
            base.onRecvData();
            // The base call above invokes _onFunc first; after this class's init that is null, so
            // normally only this callback runs.
            if (!Extension.IsNullOrDestroyed(_onParamFunc))
            {
                _onParamFunc(HttpResult.Succ, _www.text, _param);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool init(string url, float timeOut, onHttpCallbackParam func, System.Object param)
        {
            _onParamFunc = func;
            _param = param;
            // This base overload always replaces the URL and, through its default argument, sets
            // _onFunc to null.
            return base.init(url, timeOut);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void onFailed(HttpResult ret, string result)
        {
            base.onFailed(ret, result);
            if (!Extension.IsNullOrDestroyed(_onParamFunc))
            {
                _onParamFunc(ret, result, _param);
            }

        }

        /// <summary>
        /// Same status parsing as the base copy, except that a plain null check replaces
        /// IsNullOrDestroyed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ParseHttpRet()
        {
            if (_www == null)
            {
                return 0;
            }
            if(!_www.url.StartsWith("http"))
            {
                return 200;
            }
            if (_www.responseHeaders == null)
            {
                return 0;
            }
            string strStatus = "";
            if (_www.responseHeaders.ContainsKey("STATUS"))
            {
                strStatus = _www.responseHeaders["STATUS"];
            }
            else
            {
                return 0;
            }
            if (string.IsNullOrEmpty(strStatus))
            {
                return 0;
            }
            string[] statusSplit = strStatus.Split(' ');
            if (statusSplit.Length < 2)
            {
                return 0;
            }
            int ret = Convert.ToInt32(statusSplit[1]);
            return ret;
        }

        /// <summary>
        /// Same polling sequence as HttpItem.update, but its ParseHttpRet call binds to this
        /// class's copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void update()
        {
            if (_isFinish) return;

            try
            {
                if (OnProgressCallback != null)
                {
                    OnProgressCallback(_www.progress);
                }
                if (_www.isDone)
                {
                    if (!string.IsNullOrEmpty(_www.error))
                    {
                        onFailed(HttpResult.Failed, _www.error);
                        _isFinish = true;
                    }
                    else
                    {
                        var httpCode = ParseHttpRet();
                        //发送了
                        if (httpCode != 200)
                        {
                            onFailed(HttpResult.Failed, string.Format("code = {0}", httpCode));
                            _isFinish = true;
                        }
                        else
                        {
                            onRecvData();
                            _isFinish = true;
                        }
                    }
                }
                else if (_timeOut > 0 && (Utility.DateTimeTool.TimePassed(_startTime) >= _timeOut) )
                {
                    onFailed(HttpResult.TimeOut, "timeOut");
                    _isFinish = true;
                }
            }
            catch (Exception e)
            {
                if (_www != null)
                {
                    _www.Dispose();
                }
                onFailed(HttpResult.Error, e.Message);
                _isFinish = true;
            }
        }
    }
}
