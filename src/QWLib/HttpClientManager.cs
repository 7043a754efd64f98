/*
 * Runs HTTP requests as HttpItem objects that Update ticks each frame. Each reqHttp overload
 * returns -1 for an empty URL or a null item. Otherwise it queues and initialises an item,
 * activates the GameObject so Update runs, and returns 0. Update advances the queued items and
 * drops one that has finished. Once the queue is empty, the object deactivates itself, so no
 * per-frame work happens while idle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QWLib
{
    public class HttpClientManager : SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>, IHttpClientManager
    {
        private List<HttpItem> _httpList = new List<HttpItem>();

        protected override void onAwake()
        {
            base.onAwake();
            // Starts inactive; the first request switches it on.
            gameObject.SetActive(false);
        }

        public int reqHttpGet(string strUrl,float timeOut,onHttpCallback func = null)
        {
            if (string.IsNullOrEmpty(strUrl))
                return -1;

            HttpItem httpItem = new HttpItem();

            _httpList.Add(httpItem);

            httpItem.init(strUrl, timeOut, func);

            // Activating the object is what makes Unity call Update, which drives the item.
            gameObject.SetActive(true);

            return 0;
        }
        /// <summary>
        /// Reuses an item the caller built and only sets its timeout and callback.
        /// </summary>
        public int reqHttpGet(HttpItem item,float timeOut, onHttpCallback func = null)
        {
            if (item == null)
                return -1;

            item.init(timeOut, func);

            _httpList.Add(item);
            gameObject.SetActive(true);
            return 0;
        }

        public int reqHttpPost(string strUrl,float timeOut, WWWForm data, onHttpCallback func = null)
        {
            if (string.IsNullOrEmpty(strUrl))
                return -1;

            HttpItem httpItem = new HttpItem();

            _httpList.Add(httpItem);
            httpItem.init(strUrl, data, timeOut, func);
            gameObject.SetActive(true);

            return 0;
        }

        public int reqHttpPost(string strUrl, float timeOut, byte[] postData, Dictionary<string, string> headers = null, onHttpCallback func = null)
        {
            if (string.IsNullOrEmpty(strUrl))
                return -1;

            HttpItem httpItem = new HttpItem();
            httpItem.init(strUrl,postData,headers,timeOut,func);
            _httpList.Add(httpItem);
            gameObject.SetActive(true);

            return 0;
        }

        public int reqHttpGetWithParam(string strUrl, float timeOut, onHttpCallbackParam func, object param = null)
        {
            if (string.IsNullOrEmpty(strUrl))
                return -1;

            // This item is added to the same HttpItem list, so Update treats it like any other
            // item.
            HttpItemparam httpItem = new HttpItemparam();

            _httpList.Add(httpItem);
            httpItem.init(strUrl, timeOut, func, param);
            gameObject.SetActive(true);
            return 0;
        }

        void Update()
        {
            // The count is read before the loop. When a finished item is removed, the loop breaks,
            // so at most one item leaves the list per frame and the shifted indices are never
            // read.
            int count = _httpList.Count;
            HttpItem h;
            for (int i = 0; i < count; i++)
            {
                h = _httpList[i];

                h.update();

                if(h.isFinish)
                {
                    _httpList.Remove(h);
                    break;
                }
            }

            // This checks the count taken at the start of the frame, so the object turns off one
            // frame after the last item is removed.
            if(count == 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
