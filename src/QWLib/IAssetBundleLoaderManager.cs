/*
 * Looks up loaded asset bundle resources by name, as a typed object, an AssetBundleItem or an
 * array of all objects, and unloads them by name.
 */
using UnityEngine;

namespace QWLib
{
    public interface IAssetBundleLoaderManager
    {
         T getResource<T>(string name) where T : UnityEngine.Object;

         AssetBundleItem getResource(string name);

         void unloadResouce(string name);

         UnityEngine.Object[] getResources(string name);
    }
}
