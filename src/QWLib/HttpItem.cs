/*
 * Wraps one Unity WWW request and turns its outcome into a callback carrying an HttpResult. An
 * init overload creates the WWW and records the start time, timeout and callback. The owner then
 * calls update repeatedly; each call reports progress and checks for completion or timeout. update
 * ends by calling onRecvData or onFailed and setting isFinish, after which further update calls
 * return at once. The URL lives in _strUrl and is written only through the virtual SetUrl.
 * Subclasses override onRecvData and onFailed to add their own notifications.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using static QWLib.Utility;

namespace QWLib
{
    public class HttpItem
    {
        /// <summary>
        /// Timeout limit compared against DateTimeTool.TimePassed(_startTime) in update; zero or a
        /// negative value turns the timeout check off.
        /// </summary>
        protected float _timeOut;
        protected WWW _www;
        protected onHttpCallback _onFunc;
        /// <summary>
        /// DateTime.Now.Ticks taken at init, the reference point for the timeout.
        /// </summary>
        protected long _startTime;
        /// <summary>
        /// Set by update once a result has been delivered, so later update calls do nothing; no
        /// init overload clears it.
        /// </summary>
        protected bool _isFinish;
        protected string _strUrl;
        /// <summary>
        /// Invoked with _www.progress on every update call before completion is checked, including
        /// the call that finishes the request.
        /// </summary>
        public OnHttpProgressCallback OnProgressCallback;
        public bool bUseCache = false;



        public string strUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _strUrl; }
        }

        public bool isFinish
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isFinish; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool init(string url, WWWForm formData, float timeOut, onHttpCallback func)
        {
            _timeOut = timeOut;
            _onFunc = func;
            _startTime = DateTime.Now.Ticks;
            // The URL is set only when none is stored yet, so on a reused item the earlier URL
            // wins and the url argument is ignored.
            if (string.IsNullOrEmpty(_strUrl))
            {
                SetUrl(url);
            }
            _www = new WWW(strUrl, formData);
            //完成设置
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool init(string url, byte[] postData, Dictionary<string, string> headers, float timeOut, onHttpCallback func)
        {
            _timeOut = timeOut;
            _onFunc = func;
            _startTime = DateTime.Now.Ticks;
            if (string.IsNullOrEmpty(_strUrl))
            {
                SetUrl(url);
            }
            // Headers are optional; without them the two-argument WWW constructor is used.
            if (null == headers)
            {
                _www = new WWW(strUrl, postData);
            }
            else
            {
                _www = new WWW(strUrl, postData, headers);
            }
            //完成设置
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetUrl(string url)
        {
            _strUrl = url; 
        }

        /// <summary>
        /// Unlike the form and post overloads, this one always replaces the stored URL, then starts
        /// a WWW with no body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool init(string url, float timeOut, onHttpCallback func = null)
        {
            _onFunc = func;
            _startTime = DateTime.Now.Ticks;
            _timeOut = timeOut;
            SetUrl(url);
            _www = new WWW(strUrl);
            //完成设置
            return true;
        }

        /// <summary>
        /// Restarts a request on the URL stored by an earlier SetUrl or init; returns false and
        /// creates nothing when no URL is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool init(float timeOut, onHttpCallback func = null)
        {
            if (string.IsNullOrEmpty(strUrl))
            {
                return false;
            }

            _startTime = DateTime.Now.Ticks;
            _timeOut = timeOut;
            _onFunc = func;
            _www = new WWW(strUrl);
            //完成设置
            return true;
        }

        /// <summary>
        /// Success path: passes the response body text to the callback with HttpResult.Succ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void onRecvData()
        {
            if(null != _onFunc)
            {
                _onFunc(HttpResult.Succ, _www.text);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void onFailed(HttpResult ret, string result)
        {
            if (null != _onFunc)
            {
                _onFunc(ret, result);
            }
        }

        /// <summary>
        /// Extracts the numeric status from the STATUS response header. For example, "HTTP/1.1 200
        /// OK" splits on spaces into "HTTP/1.1", "200" and "OK", giving 200. Returns 0 when the
        /// request, the headers or the header are missing, empty, or have fewer than two tokens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ParseHttpRet()
        {
            if(Extension.IsNullOrDestroyed(_www))
            {
                return 0;
            }
            // URLs not starting with http, such as local file paths, have no status line, so they
            // count as 200.
            if(!_www.url.StartsWith("http"))
            {
                return 200;
            }
            if (_www.responseHeaders==null)
            {
                return 0;
            }
            string strStatus = "";
            if (_www.responseHeaders.ContainsKey("STATUS"))
            {               
                strStatus = _www.responseHeaders["STATUS"];
            } else
            {
                return 0;
            }           
            if (string.IsNullOrEmpty(strStatus))
            {
                
                return 0;
            }
            string[] statusSplit = strStatus.Split(' ');
            if(statusSplit.Length<2)
            {
                return 0;
            }
            // A non-numeric second token makes Convert.ToInt32 throw, and update catches that and
            // reports HttpResult.Error.
            int ret = Convert.ToInt32(statusSplit[1]);
            return ret;
        }


        /// <summary>
        /// Polling step that must be called repeatedly after init until isFinish is true. Called
        /// before init, _www is null, and the resulting exception is reported as HttpResult.Error.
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
                    // A transport error reported by WWW takes precedence over the status code.
                    if (!string.IsNullOrEmpty(_www.error))
                    {
                        onFailed(HttpResult.Failed, _www.error);
                        _isFinish = true;
                    }
                    else
                    {
                        // Any status other than exactly 200 counts as failure, including 0 for an
                        // unreadable status. For example, a 301 reply is reported as "code = 301".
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
                else if (_timeOut > 0f && DateTimeTool.TimePassed(_startTime) >= _timeOut)
                {
                    // The timeout applies only while the request is still running; a request that
                    // has completed is judged on its result even if it took longer than _timeOut.
                    onFailed(HttpResult.TimeOut, "timeOut");
                    _isFinish = true;
                }
            }
            catch (Exception e)
            {
                // Any exception disposes the WWW and is reported as HttpResult.Error with its
                // message. This includes one thrown by a success callback, so such a callback is
                // followed by an Error callback.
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
