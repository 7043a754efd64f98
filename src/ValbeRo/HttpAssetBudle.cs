/*
 * Binary download that turns its received bytes into a Unity AssetBundle on demand and can unload
 * it.
 */
using UnityEngine;

namespace ValbeRo
{
    public class HttpAssetBudle : HttpBinary
    {
        public HttpAssetBudle(string url, bool bUseCache = true)
            : base(url, bUseCache)
        {
            
        }

        AssetBundle _assetBundle = null;

        public AssetBundle assetBundle
        {
            get
            {
                // Loads once from the response bytes and keeps the result; after Release, the next
                // read loads again.
                if (_assetBundle.IsNullOrDestroyed() && !_www.IsNullOrDestroyed())
                {
                    _assetBundle = AssetBundle.LoadFromMemory(_www.bytes);
                }
                return _assetBundle;
            }
        }

        public void Release()
        {
            if (!_assetBundle.IsNullOrDestroyed())
            {
                _assetBundle.Unload(false);
                _assetBundle = null;
            }
        }
    }
}
