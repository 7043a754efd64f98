/*
 * Works out which asset bundles an update needs by comparing a cached bundle manifest with one
 * downloaded from a remote URL, then chooses between per-file download and a single zip. InitParse
 * starts a chain of callbacks: ReadLocalManifest, at most one local zip seed, ReadRemoteManifest,
 * OnDownloadManifest, CompareList, ReadConfig and OnReadConfigCallback, where each step starts the
 * next when it completes. Results leave either through OnRet or as Event_START events for nothing
 * to do, zip download start, progress, finish and failure. The downloaded manifest bundle is kept
 * in _downAssetBudle until SaveManifest writes it into the cache folder and releases it.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using QWLib;

namespace ValbeRo
{
    /// <summary>
    /// Ab列表解析器
    /// </summary>
    public class AbUpdateFilesParse
    {
        #region Field
        /// <summary>
        /// 下载的数量
        /// </summary>
        private long _downLoadSize = 0;
        /// <summary>
        /// 检查zip是否存在
        /// </summary>
        private bool _bHasCheckLocalZip = false;
        /// <summary>
        /// 远程清单的地址
        /// </summary>
        private string _strRemoteUrl;
        /// <summary>
        /// 资源存放的目录名
        /// </summary>
        private string _strZipFolder;
        /// <summary>
        /// 存放缓存区的目录
        /// </summary>
        private string _strCacheFolder;
        /// <summary>
        /// 清单的名称
        /// </summary>
        private string _strManifestName;
        /// <summary>
        /// 下载的Ab清单文件
        /// </summary>
        private HttpAssetBudle _downAssetBudle;
        /// <summary>
        /// 本地的Ab清单版本号
        /// </summary>
        private uint _localVersion;
        /// <summary>
        /// 远程的Ab清单版本号
        /// </summary>
        private uint _remoteVersion;
        /// <summary>
        /// 远程的配置文件
        /// </summary>
        private HttpFile _remoteConfig;
        /// <summary>
        /// 本地的文件列表
        /// </summary>
        private Dictionary<string, AbFileItem> _oldList = new Dictionary<string, AbFileItem>();
        /// <summary>
        /// 远程的文件列表
        /// </summary>
        private Dictionary<string, AbFileItem> _newList = new Dictionary<string, AbFileItem>();
        /// <summary>
        /// 远程配置里的文件大小
        /// </summary>
        private Dictionary<string, long> _abSizeList = new Dictionary<string, long>();
        /// <summary>
        /// 需要下载的文件列表
        /// </summary>
        private List<AbFileItem> _downList = new List<AbFileItem>();
        #endregion
        #region Properity
        /// <summary>
        /// 回调
        /// </summary>
        public OnParseRet OnRet { set; get; }
        #endregion

        #region BaseInterface
        /// <summary>
        /// 获取下载文件列表
        /// </summary>
        public AbFileItem[] GetDownList()
        {
            // ToArray copies the list into a new array, so callers cannot change _downList through
            // the result. The list is empty until CompareList has run.
            return _downList.ToArray();
        }

        /// <summary>
        /// 获取该次下载的文件大小
        /// </summary>
        public string GetDownLoadSize()
        {
            // _downLoadSize holds either the summed sizes of the listed bundles or, once the zip
            // route is chosen, the zip size. It is formatted with the pattern "0.#".
            return Utility.GetBytesReadable(_downLoadSize, "0.#");
        }
        /// <summary>
        /// 初始化解析器
        /// </summary>
        public bool InitParse(string strZipFolder, string strRemoteUrl, string strCacheFolder, string strManifestName)
        {
            // Reset clears the paths, the running size, the zip flag and the held bundle before
            // the new paths are stored.
            Reset();
            _strZipFolder = strZipFolder;
            Debug.Log("AbUpdateFilesParse:_strZipFolder:" + _strZipFolder);
            _strRemoteUrl = strRemoteUrl;
            Debug.Log("AbUpdateFilesParse:_strRemoteUrl:" + _strRemoteUrl);
            _strCacheFolder = strCacheFolder;
            Debug.Log("AbUpdateFilesParse:_strCacheFolder:" + _strCacheFolder);
            _strManifestName = strManifestName;
            Debug.Log("AbUpdateFilesParse:_strManifestName:" + _strManifestName);
            // This starts the asynchronous chain. The true return only means the chain was
            // started; the outcome arrives later through OnRet or Event_START events.
            ReadLocalManifest();
            return true;
        }
        #endregion

        #region PrivateInterface
        /// <summary>
        /// 重置
        /// </summary>
        private void Reset()
        {
            _downLoadSize = 0;
            _strRemoteUrl = string.Empty;
            _strZipFolder = string.Empty;
            _strCacheFolder = string.Empty;
            _strManifestName = string.Empty;
            _bHasCheckLocalZip = false;
            _downAssetBudle = null;
        }
        /// <summary>
        /// 读取本地清单
        /// </summary>
        private void ReadLocalManifest()
        {
            string strJson = string.Empty;
            string strConfig = PathTool.Combine(_strCacheFolder, "config");
            Debug.Log("AbUpdateFilesParse:ReadLocalManifest:" + strConfig);
            // Version 0 means there is no cached config or no verCode entry. OnReadConfigCallback
            // handles that case on its own branch.
            _localVersion = 0;
            if (File.Exists(strConfig))
            {
                strJson = File.ReadAllText(strConfig);
                JsonData configJson = strJson.ToJsonData();
                if (!configJson.IsNullOrDestroyed() && configJson.IsArray)
                {
                    for (int i = 0; i < configJson.Count; i++)
                    {
                        JsonData jb = configJson[i];
                        string strPrarm = jb.GetString("hashCode");
                        // Each config entry reuses hashCode as a key name and fileSize as its
                        // value. The verCode entry carries the version number, which is also
                        // published to the update manager's AbVersion.
                        if (strPrarm.Equals("verCode"))
                        {
                            _localVersion = jb.GetUInt("fileSize");
                            Singleton<AssetBundleUpdateManager, IAssetBundleUpdateManager>.Instance.AbVersion = _localVersion;
                        }
                    }
                }
            }
            string strManifestPath = PathTool.Combine(_strCacheFolder, _strManifestName);
            Debug.Log("AbUpdateFilesParse:ReadLocalManifest:" + strManifestPath);
            if (File.Exists(strManifestPath))
            {
                AssetBundle ab = AssetBundle.LoadFromFile(strManifestPath);
                if (!ab.IsNullOrDestroyed())
                {
                    _oldList = ReadManifest(ab);
                    // Unload(false) releases the bundle file but keeps objects already loaded from
                    // it. By this point the entries have been copied into _oldList.
                    ab.Unload(false);
                }
            }
            else
            {
                Debug.Log(string.Format("LocalManifest file is null _bHasCheckLocal = {0}", _bHasCheckLocalZip));
            }
            // The zip seed is tried at most once. After it, _bHasCheckLocalZip is set, so the
            // second pass goes to the remote manifest even if _oldList is still empty. Example: a
            // fresh cache gives an empty _oldList, so the first pass unzips and the second pass
            // reads the extracted manifest.
            if (_bHasCheckLocalZip || _oldList.Count != 0)
            {
                ReadRemoteManifest();
            }
            else
            {
                ReadLocalZipAssetBundle();
            }
        }
        /// <summary>
        ///  读取本地Zip里面的Ab缓存
        /// </summary>
        private void ReadLocalZipAssetBundle()
        {
            // Fetches the manifest zip stored under the zip folder through the CDN manager's
            // binary download.
            string strUrl = PathTool.Combine(_strZipFolder, _strManifestName + ".zip");
            Debug.Log("AbUpdateFilesParse:ReadLocalZipAssetBundle:" + strUrl);
            ManagerBase<CdnFileManager,ICdnFileManager>.Instance.DownBinaryFile(strUrl, string.Empty, false, OnReadLoaclZipCallback);
        }
        /// <summary>
        /// 读取本地Zip里面Ab缓存的回调
        /// </summary>
        private void OnReadLoaclZipCallback(HttpResult ret,HttpFile result)
        {
            // On each path the flag is set and ReadLocalManifest runs again: after the unzip
            // finishes, whether or not it succeeded, or at once when the read failed or returned
            // no data.
            if (ret == HttpResult.Succ && result.SaveData != null)
            {
               ZipUtility.UnZipEvents unZipEvents = new ZipUtility.UnZipEvents()
               {
                   OnStart = ()=>
                   {
                       EventSystem.SendEvent(Event_START.UnZipStart);
                   }
               };
                unZipEvents.OnFinish = (res) =>
                {
                    if (!res)
                    {
                        Debug.Log("OnReadLoaclZipCallback no data");
                    }
                    _bHasCheckLocalZip = true;
                    ReadLocalManifest();
                };

                // Extracts into the cache folder, where ReadLocalManifest looks for the config and
                // manifest on its second pass.
                ZipUtility.UnzipFile(result.SaveData,_strCacheFolder, string.Empty,unZipEvents);
            }
            else
            {
                _bHasCheckLocalZip = true;
                ReadLocalManifest();
            }
        }
        /// <summary>
        /// 解压Zip包
        /// </summary>
        [Beebyte.Obfuscator.SkipRename]
        public IEnumerator UnZip(HttpFile result)
        {
            // A public coroutine that waits 0.1 seconds and then extracts a downloaded file's
            // SaveData into the cache folder. On success it saves the held remote manifest and
            // sends Finish; otherwise it sends Failed.
            yield return new WaitForSeconds(0.1f);
            ZipUtility.UnZipEvents unZipEvents = new ZipUtility.UnZipEvents();
            unZipEvents.OnStart = () =>
            {
                EventSystem.SendEvent(Event_START.UnZipStart);
            };
            unZipEvents.OnFinish = (res) =>
            {
                if (res)
                {
                    // SaveManifest needs _downAssetBudle to still be held from OnDownloadManifest.
                    // If the bundle was already saved and released, this call does nothing.
                    SaveManifest();
                    EventSystem.SendEvent(Event_START.Finish);
                }
                else
                {
                    EventSystem.SendEvent(Event_START.Failed);
                }
            };
            ZipUtility.UnzipFile(result.SaveData, _strCacheFolder, string.Empty, unZipEvents);
        }
        /// <summary>
        /// 读取远程文件清单
        /// </summary>
        private void ReadRemoteManifest()
        {
            // The manifest bundle uses the same name, _strManifestName, remotely and in the cache
            // folder.
            string strUrl = PathTool.Combine(_strRemoteUrl, _strManifestName);
            Debug.Log("AbUpdateFilesParse:ReadRemoteManifest:" + strUrl);
            ManagerBase<CdnFileManager, ICdnFileManager>.Instance.DownAssetBundle(strUrl, string.Empty, false, OnDownloadManifest);
        }

        /// <summary>
        /// 下载清单
        /// </summary>
        private void OnDownloadManifest(HttpResult ret, HttpFile result)
        {
            // When the download itself fails, control goes straight to CompareList, which sends
            // Failed only if both lists are empty.
            if (ret == HttpResult.Succ)
            {
                // The as cast gives null for any other HttpFile type, and the null check below
                // handles that.
                _downAssetBudle = result as HttpAssetBudle;
                if (!_downAssetBudle.IsNullOrDestroyed() && !_downAssetBudle.assetBundle.IsNullOrDestroyed())
                {
                    _newList = ReadManifest(_downAssetBudle.assetBundle);
                }
                else if (_newList.Count + _oldList.Count == 0)
                {
                    OnResult(false);
                    return;
                }
            }
            // With an empty _newList the comparison yields no downloads, so CompareList reports
            // Nothing.
            CompareList();
        }

        /// <summary>
        /// 读取配置
        /// </summary>
        private void ReadConfig()
        {
            // The remote config uses the same JSON array format as the cached one: verCode,
            // zipFile and per-bundle sizes keyed by hash string.
            string strUrl = PathTool.Combine(_strRemoteUrl, "config");
            Debug.Log("AbUpdateFilesParse:ReadConfig:" + strUrl);
            ManagerBase<CdnFileManager, ICdnFileManager>.Instance.DownloadFile(strUrl, false, OnReadConfigCallback);
        }

        /// <summary>
        /// 读取配置回调
        /// </summary>
        private void OnReadConfigCallback(HttpResult ret,HttpFile file)
        {
            long remoteVerCode = 0;
            string strDownLoadUrl = string.Empty;
            long size = 0;
            // _remoteConfig stays null unless the download succeeds with content. It is kept so
            // OnDownloadZipCallback can write it to the cache.
            _remoteConfig = null;
            if (ret == HttpResult.Succ && !file.strContent.IsNullOrEmpty())
            {
                JsonData configJson = file.strContent.ToJsonData();
                if(!configJson.IsNullOrDestroyed() && configJson.IsArray)
                {
                    for (int i = 0; i < configJson.Count; i++)
                    {
                        JsonData jb = configJson[i];
                        string strPrarm = jb.GetString("hashCode");
                        long fileSize = jb.GetLong("fileSize");
                        if (strPrarm.Equals("zipFile"))
                        {
                            size = fileSize;
                        }
                        // Keys are added on a first-wins basis, and the verCode and zipFile
                        // entries land here alongside the bundle hashes.
                        if(!_abSizeList.ContainsKey(strPrarm))
                        {
                            _abSizeList.Add(strPrarm, fileSize);
                        }
                        if (strPrarm.Equals("verCode"))
                        {
                            remoteVerCode = fileSize;
                            // The cast keeps only the low 32 bits of the long value.
                            _remoteVersion = (uint)remoteVerCode;
                        }
                    }
                }
                _remoteConfig = file;
            }
            Debug.Log(string.Format("OnReadConfigCallback config vercode = {0}", remoteVerCode));
            // Without a remote config, the chain ends with OnRet(true) and _downLoadSize left at
            // zero.
            if (_remoteConfig.IsNullOrDestroyed())
            {
                OnResult(true);
                return;
            }
            // With no local version, only a remote version above 100007650 goes on. With a local
            // version, the remote one must be strictly greater. Example: local 5 and remote 5
            // sends Nothing; remote 6 continues.
            if (_localVersion == 0)
            {
                if ((uint)remoteVerCode <= 100007650u)
                {
                    EventSystem.SendEvent(Event_START.Nothing);
                    return;
                }
            }
            else if ((uint)remoteVerCode <= _localVersion)
            {
                EventSystem.SendEvent(Event_START.Nothing);
                return;
            }
            // Sums the config sizes of every bundle in _downList. Bundles whose hash has no config
            // entry add nothing.
            CalcDownLoadSize();
            // OnRet(true) is chosen when at most 100 bundles are due and their total is at most
            // half the zip size, or when no zip size is known. Example: 80 bundles totalling 30 MB
            // against a 100 MB zip gives 30 <= 50, so OnRet(true). 80 bundles totalling 60 MB, or
            // 150 bundles of any size, take the zip.
            if (_downList.Count <= 100)
            {
                if (size == 0 || _downLoadSize <= size / 2)
                {
                    OnResult(true);
                    return;
                }
            }
            // From here on, the reported size is the zip's, replacing the per-bundle sum.
            _downLoadSize = size;
            EventSystem.SendEvent(Event_START.DownStart, GetDownLoadSize());
            strDownLoadUrl =PathTool.Combine(_strRemoteUrl,_strManifestName + ".zip");
            // Progress values are forwarded as Downloading events, and completion goes to
            // OnDownloadZipCallback.
            ManagerBase<CdnFileManager, ICdnFileManager>.Instance.DownBinaryFile(strDownLoadUrl, string.Empty, false, OnDownloadZipCallback, (progress) =>
            {
                EventSystem.SendEvent(Event_START.Downloading, progress);
            });
        }

        /// <summary>
        /// 文件下载回调
        /// </summary>
        private void OnDownloadZipCallback(HttpResult ret, HttpFile result)
        {
            if (ret != HttpResult.Succ)
            {
                Debug.LogError(string.Format("OnDownLoadZipCallback fileUrl = {0}", "error"));
                EventSystem.SendEvent(Event_START.Failed);
                return;
            }
            // The remote config is written and AbVersion updated as soon as the zip arrives,
            // before any extraction. The next ReadLocalManifest reads this config as the local
            // version.
            if (!_remoteConfig.IsNullOrDestroyed())
            {
                _remoteConfig.saveFile(PathTool.Combine(_strCacheFolder, "config"), true);
            }
            Singleton<AssetBundleUpdateManager, IAssetBundleUpdateManager>.Instance.AbVersion = _remoteVersion;
            // The downloaded HttpFile is passed with DownFinish; UnZip accepts such a file and
            // extracts its SaveData.
            EventSystem.SendEvent(Event_START.DownFinish, result);
        }
        /// <summary>
        /// 计算要下载的文件的大小
        /// </summary>
        private void CalcDownLoadSize()
        {
            for (int i = 0; i < _downList.Count; i++)
            {
                AbFileItem ab = _downList[i];
                // hashCode is turned into a string to match the config's hashCode keys.
                if (_abSizeList.ContainsKey(ab.hashCode.ToString()))
                {
                    _downLoadSize += _abSizeList[ab.hashCode.ToString()];
                }
            }
        }
        /// <summary>
        /// 比较文件清单
        /// </summary>
        private void CompareList()
        {
            // Both lists being empty means neither a cached nor a remote manifest could be read.
            if (_newList.Count + _oldList.Count > 0)
            {
                _downList = CompareRemoteList();
            }
            else
            {
                EventSystem.SendEvent(Event_START.Failed);
                return;
            }
            // The manifest is saved once the files it lists are in place: here when none is
            // to be downloaded, else when the update has landed.
            if (_downList.Count > 0)
            {
                ReadConfig();
            }
            else
            {
                SaveManifest();
                EventSystem.SendEvent(Event_START.Nothing);
            }
        }

        /// <summary>
        /// 比较文件清单
        /// </summary>
        private List<AbFileItem> CompareRemoteList()
        {
            List<AbFileItem> ret = new List<AbFileItem>();
            foreach (var itemNew in _newList)
            {
                AbFileItem item = itemNew.Value;
                // A bundle is due when it is new, its cached entry is null, its entry differs by
                // AbFileItem.Equals, or its cached file is missing. Bundles found only in _oldList
                // are ignored.
                if (_oldList.ContainsKey(itemNew.Key))
                {
                    AbFileItem itemSale = _oldList[itemNew.Key];
                    if (itemSale.IsNullOrDestroyed() || !item.Equals(itemSale) || !File.Exists(itemSale.filePath))
                    {
                        ret.Add(item);
                    }
                }
                else ret.Add(item);
            }
            return ret;
        }
        /// <summary>
        /// 保存Manifest
        /// </summary>
        public void SaveManifest()
        {
            // Returns early when no manifest was downloaded, so a second call after release does
            // nothing.
            if (_downAssetBudle.IsNullOrDestroyed()) return;
            string strSavePath = PathTool.Combine(_strCacheFolder, _strManifestName);
            Debug.Log(strSavePath);
            // A failed write is logged, but the bundle is still unloaded and released afterwards.
            if(!_downAssetBudle.saveFile(strSavePath, true))
            {
                Debug.LogError("SaveManifest error");
            }
            if (!_downAssetBudle.assetBundle.IsNullOrDestroyed())
            {
                _downAssetBudle.assetBundle.Unload(false);
            }
            _downAssetBudle.Release();
            // Clearing the field marks the manifest as used, which later checks in SaveManifest
            // rely on.
            _downAssetBudle = null;
        }
        /// <summary>
        /// 读取文件列表
        /// </summary>
        private Dictionary<string, AbFileItem> ReadManifest(AssetBundle assetBundle)
        {
            Dictionary<string, AbFileItem> absFileRet = new Dictionary<string, AbFileItem>();
            // The AssetBundleManifest asset lists every bundle name together with its hash.
            AssetBundleManifest assetBundleManifest = (AssetBundleManifest)assetBundle.LoadAsset("AssetBundleManifest");
            string[] strFiles = assetBundleManifest.GetAllAssetBundles();
            foreach (string file in strFiles)
            {
                AbFileItem fileItem = new AbFileItem();
                fileItem.fileName = file;
                fileItem.fileUrl = PathTool.Combine(_strRemoteUrl, file);
                fileItem.hashCode = assetBundleManifest.GetAssetBundleHash(file);
                fileItem.filePath = PathTool.Combine(_strCacheFolder, file);
                // Indexer assignment lets a repeated name replace the earlier item instead of
                // throwing.
                absFileRet[fileItem.fileName] = fileItem;
            }
            return absFileRet;
        }
        /// <summary>
        /// 结果
        /// </summary>
        private void OnResult(bool ret)
        {
            // If no handler is set, the result is not delivered anywhere.
            if (OnRet != null)
            {
                OnRet(ret);
            }
        }
        #endregion
    }
}
