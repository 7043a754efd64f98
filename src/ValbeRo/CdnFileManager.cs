/*
 * Starts HTTP downloads of images, textures, text, asset bundles, binary files and zip files. Each
 * method builds a request object of the matching kind and hands it to the HttpClientManager
 * singleton. Cached picture requests go through InitDownPicture, which sends only the first
 * request for a file name, with OnDownload as its completion callback. Later requests for that
 * name wait in _samefileDict. When the first download ends, OnDownload removes the entry and, on
 * success, sends the waiting requests again. Other kinds of file are requested directly, with no
 * such grouping.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Security;
using QWLib;

namespace ValbeRo
{
    public class CdnFileManager : ManagerBase<CdnFileManager, ICdnFileManager>, ICdnFileManager
    {
        /// <summary>
        /// Keyed by file name. A null value means one download is in flight with nobody waiting. A
        /// list holds the later cached picture requests waiting on that download. A name with no
        /// key has no tracked download.
        /// </summary>
        Dictionary<string, List<HttpPicture>> _samefileDict = new Dictionary<string, List<HttpPicture>>();
        public override void Clear()
        {
            // Dropping the entries forgets any waiting requests, so the next request for the same
            // name starts a fresh download.
            _samefileDict.Clear();
            base.Clear();
        }

        /// <summary>
        /// Completion callback for the first cached download of a name. For example, three cached
        /// DownImage calls for one file leave [p2, p3] under its name. On Succ both are requested
        /// again; on any other result neither is.
        /// </summary>
        public void OnDownload(HttpResult ret, string fileName)
        {
            if (_samefileDict.ContainsKey(fileName))
            {
                List<HttpPicture> lisHttpPic = _samefileDict[fileName];
                // The name is removed before the loop, so the next cached request for it starts a
                // new download instead of waiting on this finished one.
                _samefileDict.Remove(fileName);
                if (!lisHttpPic.IsNullOrDestroyed())
                {
                    int nCount = lisHttpPic.Count;
                    for (int i = 0; i < nCount; ++i)
                    {
                        HttpPicture http = lisHttpPic[i];
                        // The re-sent requests carry no OnDownload callback, so they never touch
                        // _samefileDict again.
                        if (ret == HttpResult.Succ)
                            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, 30);
                    }

                }
                return;
            }
        }

        /// <summary>
        /// Returns true once the request is sent or queued behind another download, not when the
        /// image has loaded. Returns false only when InitDownPicture rejects the request.
        /// </summary>
        public bool DownImage(Image image, string url, bool useCache = true, bool defaultImage = true, OnDownCdnFile callBack = null)
        {
            HttpPicture http = new HttpPicture();
            http.imageObj = image;
            http.UseCache = useCache;
            http.SetUrl(url);
            http.onCallback = callBack;

            // Blanks the image with the transparent common sprite before the download starts.
            if (defaultImage)
                ImageEx.setPic(image, "Atlas/Common/Transparent", "Transparent");
            return InitDownPicture(http);
        }

        public bool DownRawImage(RawImage image, string url, bool useCache = true)
        {
            HttpPicture http = new HttpPicture();
            http.rawImageObj = image;
            http.UseCache = useCache;
            http.SetUrl(url);
            return InitDownPicture(http);
        }

        /// <summary>
        /// Unlike the filePath overload, this one does not check url for empty.
        /// </summary>
        public bool DownTexture(string url, OnDownCdnFile callBackFunc, bool useCache = true)
        {
            HttpPicture http = new HttpPicture();
            http.onCallback = callBackFunc;
            http.UseCache = useCache;
            http.SetUrl(url);
            return InitDownPicture(http);
        }
        public bool DownTexture(string url, string filePath, OnDownCdnFile callBackFunc = null, bool useCache = true)
        {
            // Nothing is requested when either url or filePath is null or empty.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            HttpPicture http = new HttpPicture();
            http.onCallback = callBackFunc;
            http.UseCache = useCache;
            http.SetUrl(url);
            http.filePath = filePath;
            return InitDownPicture(http);
        }


        bool InitDownPicture(HttpPicture http)
        {
            if (http.IsNullOrDestroyed())
            {
                return false;
            }

            // Only cached requests are grouped. With UseCache false, each call sends its own
            // request, even for a name that is already downloading.
            if (http.UseCache)
            {
                if (checkSameDown(http.fileName, http))
                    return true;//等待下载

            }
            // Every request that reaches this line reports to OnDownload, and that callback is
            // what releases the requests waiting under the same name.
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, 30, OnDownload);

            return true;
        }

        /// <summary>
        /// For the first request of a name, returns false and marks the name as in flight. For each
        /// later request, queues http and returns true, until OnDownload clears the name. The list
        /// is created only when a second request arrives, so a lone download costs just a null
        /// entry.
        /// </summary>
        bool checkSameDown(string fileName, HttpPicture http)
        {
            if (!_samefileDict.ContainsKey(fileName))
            {
                _samefileDict[fileName] = null;
                return false;

            }
            if (_samefileDict[fileName] == null)
            {
                _samefileDict[fileName] = new List<HttpPicture>();
            }
            _samefileDict[fileName].Add(http);
            return true;
        }

        /////////////////////////
        ///下载文件
        ///////////////////////
        public bool DownTxtFile(string url, string filePath, OnDownCdnFile callBackFunc, uint timeOut = 30)
        {
            // Text downloads skip the duplicate check and OnDownload. An empty filePath leaves the
            // request's file path unset.
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            HttpTxt http = new HttpTxt();
            http.onCallback = callBackFunc;
            http.SetUrl(url);
            if (!string.IsNullOrEmpty(filePath))
            {
                http.filePath = filePath;
            }
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, timeOut);

            return true;
        }

        public bool DownAssetBundle(string url, string filePath, bool useCache, OnDownCdnFile callBackFunc, uint timeOut = 30)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            // url goes to the constructor and is then passed to SetUrl a second time.
            HttpAssetBudle http = new HttpAssetBudle(url, useCache);
            http.onCallback = callBackFunc;
            http.SetUrl(url);
            if (!string.IsNullOrEmpty(filePath))
            {
                http.filePath = filePath;
            }
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, timeOut);

            return true;
        }

        /// <summary>
        /// Unlike the other file methods, this one has no url check, so it always returns true.
        /// </summary>
        public bool DownloadFile(string url, bool bUseCache, OnDownCdnFile callBackFunc, uint timeOut = 30)
        {
            HttpTxt http = new HttpTxt();
            http.UseCache = bUseCache;
            http.onCallback = callBackFunc;
            http.SetUrl(url);
            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, timeOut);
            return true;
        }

        /// <summary>
        /// 下载任意二进制文件
        /// </summary>
        /// <returns><c>true</c>, if bin file was downed, <c>false</c> otherwise.</returns>
        /// <param name="url">URL.</param>
        /// <param name="saveFilePath">Save file path.</param>
        /// <param name="useCache">If set to <c>true</c> use cache.</param>
        /// <param name="callBackFunc">Call back func.</param>
        public bool DownBinaryFile(string url, string saveFilePath, bool useCache, 
            OnDownCdnFile callBackFunc, OnHttpProgressCallback callProgress = null, uint timeOut = 30)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            HttpBinary http = new HttpBinary(url, useCache);
            http.onCallback = callBackFunc;

            if (!string.IsNullOrEmpty(saveFilePath))
            {
                http.saveFile(saveFilePath, false);
            }

            http.OnProgressCallback = callProgress;

            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, timeOut);
            return true;
        }

        /// <summary>
        /// 下载并解压文件
        /// </summary>
        /// <returns><c>true</c>, if zip file was downed, <c>false</c> otherwise.</returns>
        /// <param name="url">URL.</param>
        /// <param name="saveFilePath">Save file path.</param>
        /// <param name="unzipPath">Unzip path.</param>
        /// <param name="callBackFunc">Call back func.</param>
        public bool DownZipFile(string url, string saveFilePath, string unzipPath, OnDownCdnFile callBackFunc, uint timeOut = 30)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            // Zip downloads always use the cache, whatever the caller wants. unzipPath is stored
            // as the output path before the request goes out.
            HttpZip http = new HttpZip(url, true);
            http.outputPath = unzipPath;
            http.onCallback = callBackFunc;

            if (!string.IsNullOrEmpty(saveFilePath))
            {
                http.saveFile(saveFilePath, false);
            }

            SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(http, timeOut);
            return true;
        }
    }
}
