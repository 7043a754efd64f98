/*
 * Runs the asset bundle update check. Init sets the manifest name, remote URL and local folders,
 * then hooks the parser's result callback to OnParseRet. StartCheckUpdateAB passes those paths to
 * the AbUpdateFilesParse instance. When it reports back, OnParseRet either sends a failure event
 * or announces the download size and hands the parser's download list to the AbFilesDownload
 * instance. Init must run before StartCheckUpdateAB, because the paths and the callback are set
 * there.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using DG.Tweening;
using QWData;
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;
using ValbeRo;


namespace QWLib
{
    public class AssetBundleUpdateManager : Singleton<AssetBundleUpdateManager, IAssetBundleUpdateManager> , IAssetBundleUpdateManager
    {
        AbFilesDownload _downMgr = new AbFilesDownload();
        AbUpdateFilesParse _fileParse = new AbUpdateFilesParse();

        string _strServerRootUrl;
        string _strManifestName;

        string _strRemoteUrl;
        string _strLoacelFilePath;
        string _strAssetBundleFolder;

        public uint AbVersion { get; set; }
        public string ManifestName { get { return _strManifestName; } }

        public void StartCheckUpdateAB()
        {
            // The result does not come back from this call; it arrives later through OnParseRet.
            _fileParse.InitParse(_strAssetBundleFolder, _strRemoteUrl, _strLoacelFilePath, _strManifestName);
        }

        protected override void Init()
        {
            base.Init();
            AbVersion = 0;

            InitPath();

            // This is set after InitPath, so both the paths and the callback are ready before a
            // check can start.
            _fileParse.OnRet = OnParseRet;
        }

        void InitPath()
        {
            _strManifestName = "Android";
            _strRemoteUrl = _strServerRootUrl;
            // The bundle folder is the local asset bundle path joined with the manifest name.
            _strAssetBundleFolder = PathTool.Combine(Singleton<LocalPath>.Instance.AssetBundlePath,_strManifestName);
            _strLoacelFilePath = Singleton<LocalPath>.Instance.CacheAssetBundlePath;

            if (!Directory.Exists(_strLoacelFilePath))
            {
                Directory.CreateDirectory(_strLoacelFilePath);
            }

            Debug.Log("_strRemoteUrl:" + _strRemoteUrl);
            Debug.Log("_strAssetBundleFolder:"+ _strAssetBundleFolder);
            Debug.Log("_strLoacelFilePath:" + _strLoacelFilePath);
        }

        public AbUpdateFilesParse GetAbUpdateFileParse()
        {
            return _fileParse;
        }

        void OnParseRet(bool ret)
        {
            if (!ret)
            {
                EventSystem.SendEvent(Event_START.Failed);
                return;
            }

            EventSystem.SendEvent(Event_START.DownStart, _fileParse.GetDownLoadSize());

            _downMgr.StartDownloadList(_fileParse.GetDownList());
            // DownStart and the download call go out even when the list is empty; in that case
            // Nothing follows them.
            if (_fileParse.GetDownList().Length == 0)
            {
                EventSystem.SendEvent(Event_START.Nothing);
            }
        }
    }
}
