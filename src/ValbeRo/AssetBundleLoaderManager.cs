/*
 * Loads asset bundles from the local cache directory into a reference-counted cache keyed by
 * bundle name, and follows each bundle's direct dependencies through the cached manifest. Init
 * reads that manifest and should run before any loads, or dependencies are not followed. LoadAb
 * either returns a cached item with one more reference or loads the file from disk, registers it,
 * then loads its dependencies recursively. The getResource variants normalise the name, then
 * return the bundle's first asset or all of its assets. unloadResouce drops one reference. The
 * first OnEnterHall starts a delayed, one-time preload of listed bundles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ValbeRo;
using QWLib;

namespace ValbeRo
{
    /// <summary>
    /// AssetBundleLoader管理器
    /// </summary>
    public class AssetBundleLoaderManager : MonoManagerBase<AssetBundleLoaderManager, IAssetBundleLoaderManager>, IAssetBundleLoaderManager
    {
        private string _assetbudlePath;
        /// <summary>
        /// Ensures the preload coroutine starts only on the first OnEnterHall.
        /// </summary>
        private bool _bHasPreLoad = false;
        private int _AbVsersion;
        public int AbVersion { 
            get { return _AbVsersion; }
            set { _AbVsersion = value; }
        }
        public string RootPath { get { return _assetbudlePath; } }
        private AssetBundleManifest _manifest = null;
        /// <summary>
        /// Keyed by bundle name after spaces are removed; dependencies share the same entries.
        /// </summary>
        private Dictionary<string, AssetBundleItem> _dictAssetBundleList = new Dictionary<string, AssetBundleItem>();
        private List<string> _preLoadABList = new List<string>();

        public override void Clear()
        {
            base.Clear();
        }

        public override void OnEnterHall()
        {
            base.OnEnterHall();
            if (!_bHasPreLoad)
            {
                _bHasPreLoad = true;
                base.StartCoroutine(PreLoadGameScene());
            }
        }

        /// <summary>
        /// After a one-second delay, each listed bundle is loaded and flagged CanRelease = false.
        /// Bundles that fail to load are skipped.
        /// </summary>
        IEnumerator PreLoadGameScene()
        {
            yield return new WaitForSeconds(1.0f);
            AssetBundleItem item = null;
            foreach (var ab in _preLoadABList)
            {
                item = LoadAb(ab);
                if (!item.IsNullOrDestroyed())
                {
                    item.CanRelease = false;
                }
            }
        }
	    /// <summary>
	    /// The manifest path is the cache root plus ManifestName. Unload(false) frees the container
	    /// bundle but keeps the loaded manifest object. On an exception a warning is logged and
	    /// _manifest stays null, so dependencies are not loaded.
	    /// </summary>
	    public override void Init()
	    {
            string manifestPath = "";
            _assetbudlePath = Singleton<LocalPath>.Instance.CacheAssetBundlePath;
            manifestPath = PathTool.Combine(new string[] { _assetbudlePath, AssetBundleUpdateManager.Instance.ManifestName });
            try
            {
                if (File.Exists(manifestPath))
                {
                    AssetBundle ab = AssetBundle.LoadFromFile(manifestPath);
                    if (!ab.IsNullOrDestroyed())
                    {
                        _manifest = (AssetBundleManifest)ab.LoadAsset("AssetBundleManifest");
                        ab.Unload(false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogWarning(ex.Message);
            }
	    }
        public AssetBundleItem getResource(string name)
        {
            return LoadAb(name);
        }

        /// <summary>
        /// Returns the bundle's first asset, in GetAllAssetNames order, as T. Returns null when the
        /// bundle is missing, failed to load or holds no assets.
        /// </summary>
        public T getResource<T>(string name) where T : UnityEngine.Object
        {
            name = getAbName(name);
            AssetBundleItem item = LoadAb(name);
            if (item.IsNullOrDestroyed())
            {
                return null;
            }
            if (item.IsNullOrDestroyed() || item.assetBundle.IsNullOrDestroyed())
            {
                return null;
            }
            string[] names = item.assetBundle.GetAllAssetNames();
            if (names.Length > 0)
            {
                return item.assetBundle.LoadAsset<T>(names[0]);
            }
            return null;
        }

        /// <summary>
        /// Example: "UI\\Main.AB" becomes "ui/main.ab".
        /// </summary>
        private string getAbName(string name)
        {
            return name.Replace('\\', '/').ToLower();
        }

        public UnityEngine.Object[] getResources(string name)
        {
            AssetBundleItem item = null;
            name = getAbName(name);
            item = LoadAb(name);
            if (item.IsNullOrDestroyed())
            {
                return null;
            }
            if (item.IsNullOrDestroyed() || item.assetBundle.IsNullOrDestroyed())
            {
                return null;
            }
            return item.assetBundle.LoadAllAssets();
        }

        /// <summary>
        /// The item is only looked up, never loaded. After the decrement, the cache entry is
        /// removed only if its assetBundle is null or destroyed.
        /// </summary>
        public void unloadResouce(string name)
        {
            AssetBundleItem item = null;
            name = getAbName(name);
            item = GetCacheItem(name);
            if (item.IsNullOrDestroyed())
            {
                return;
            }
            item.SubRefCount();
            if (item.assetBundle.IsNullOrDestroyed())
            {
                _dictAssetBundleList.Remove(name);
            }
        }
        private AssetBundleItem GetCacheItem(string name)
        {
            if (_dictAssetBundleList.ContainsKey(name))
            {
                return _dictAssetBundleList[name];
            }

            return null;
        }
	    private AssetBundleItem LoadAb(string name)
	    {
            AssetBundleItem item = null;
            // Below this version value no bundle loads at all and every request returns null.
            if (AssetBundleUpdateManager.Instance.AbVersion < 100007650)
		    {
			    return null;
		    } 
		    if (name.IsNullOrEmpty())
		    {
			    return null;
		    }
		    // Spaces are removed before lookup, so "a b" and "ab" map to the same cache key.
		    name = name.Replace(" ", string.Empty);
            item = GetCacheItem(name);
            // On a cache hit a reference is added. An entry whose bundle was destroyed falls
            // through and is reloaded, replacing the old entry.
            if (!item.IsNullOrDestroyed() && !item.assetBundle.IsNullOrDestroyed())
            {
                item.AddRefCount();
                return item;
            }

		    string loadpath = PathTool.Combine(new string[]{RootPath, name});
		    if (!File.Exists(loadpath))
		    {
			    Debug.LogWarning(string.Format("LoadAb path={0} not Exists", loadpath));
			    return null;
		    }
		    AssetBundle assetBundle = AssetBundle.LoadFromFile(loadpath);
		    if (assetBundle.IsNullOrDestroyed())
		    {
			    return null;
		    }
		    item = new AssetBundleItem(assetBundle, name);
		    // The item is registered before its dependencies load. If a dependency chain leads
		    // back to this bundle, the cache hit ends the recursion instead of loading it again.
		    _dictAssetBundleList[name] = item;
		    if (!_manifest.IsNullOrDestroyed())
		    {
			    // Each direct dependency is loaded through LoadAb, which adds a reference to it.
			    // It is recorded with AddDepend only if it loaded.
			    string[] files = _manifest.GetDirectDependencies(name);
                for (int i = 0; i < files.Length; ++i)
                {
                    string dfile = files[i];
                    AssetBundleItem item2 = LoadAb(dfile);
                    if (!item2.IsNullOrDestroyed())
                    {
                        item.AddDepend(dfile);
                    }
                }
		    }

		    return item;
	    }

    }	 
}
