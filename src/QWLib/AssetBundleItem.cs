/*
 * Wraps a loaded AssetBundle with a reference count and a list of dependency bundle names. Each
 * AddRefCount is paired with a SubRefCount. When the count reaches zero and CanRelease is true,
 * the loader manager unloads every dependency, the bundle is unloaded with Unload(false), and
 * finally its own name is passed to the manager. AddDepend records dependencies, ignoring empty
 * names and duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using ValbeRo;

namespace QWLib
{
    /// <summary>
    /// AssetBundle条目
    /// </summary>
    public class AssetBundleItem
    {
        /// <summary>
        /// Unsigned, so a SubRefCount at zero wraps to uint.MaxValue and the release branch is not
        /// reached.
        /// </summary>
        private uint _refCount = 0;
        private AssetBundle _assetBundle = null;
        private string _name = string.Empty;
        private List<string> _dependList = null;
        /// <summary>
        /// Defaults to false, so no release happens until it is set true. Setting it true at count
        /// zero releases nothing until the next SubRefCount.
        /// </summary>
        public bool CanRelease { get; set; }

        public AssetBundleItem(AssetBundle assetBundle, string name)
        {
            _assetBundle = assetBundle;
            _name = name;
        }
        public AssetBundle assetBundle
        {
            get { return _assetBundle; }
        }

        public void AddRefCount()
        {
            _refCount++;
        }

        public void SubRefCount()
        {
            // The decrement happens before the CanRelease check. Example: two adds, then two subs
            // with CanRelease true; the first sub leaves 1 and returns, the second leaves 0 and
            // releases.
            _refCount--;
            if (CanRelease == false)
            {
                return;
            }
            if (_refCount != 0)
            {
                return;
            }
            // 先释放依赖
            if (_dependList.IsNullOrDestroyed() == false)
            {
                int dependCount = _dependList.Count;
                for (int i = 0; i < dependCount; i++)
                {
                    MonoManagerBase<AssetBundleLoaderManager, IAssetBundleLoaderManager>.Instance.unloadResouce(_dependList[i]);
                }
                _dependList.Clear();
            }
            // 再释放自己
            if (_assetBundle.IsNullOrDestroyed() == false)
            {
                // Unload(false) frees the bundle but keeps assets already loaded from it. The
                // field is then nulled, so a repeated release skips this step.
                _assetBundle.Unload(false);
                _assetBundle = null;
            }
            MonoManagerBase<AssetBundleLoaderManager, IAssetBundleLoaderManager>.Instance.unloadResouce(_name);
        }

        public void AddDepend(string depend)
        {
            if (depend.IsNullOrEmpty() == false)
            {
                if (_dependList.IsNullOrDestroyed())
                {
                    // The list is created only when the first non-empty dependency arrives.
                    _dependList = new List<string>();
                }
                if (_dependList.Contains(depend) == false)
                {
                    _dependList.Add(depend);
                }
            }
        }
    }
}
