/*
 * Loads Unity assets by path from one of three sources: a skin variant (the path plus "_Skin"), an
 * asset-bundle loader, or Resources. When the preferred source yields nothing, it falls back to
 * the plain Resources path. Skin mode is read from MainController on every call and takes
 * precedence over bundles. getResourceClone builds on getResource to instantiate a GameObject copy
 * that keeps the source name, then releases the bundle entry through unloadResource.
 */
using ValbeRo;
namespace QWLib
{
    public class ResourceManager
       : ManagerBase<ResourceManager, IResourceManager>, IResourceManager
    {
        public bool useAssetBundle { get; set; }

        public override void Init()
        {
            base.Init();
            // Bundles start off after Init, so a value set before Init is overwritten; callers
            // must enable them afterwards.
            useAssetBundle = false;
        }

        public void unloadResource(string path)
        {
            // Only bundle-loaded assets are released; anything loaded through Resources is left as
            // is.
            if (useAssetBundle)
            {
                AssetBundleLoaderManager.Instance.unloadResouce(path);
            }
        }

        public T getResource<T>(string path)
            where T :UnityEngine.Object
        {
            var retObj = null as T;
            // With skin and bundles both on, this branch runs and the bundle loader is never
            // asked. For example, "ui/btn" tries "ui/btn_Skin" first, then "ui/btn".
            if (MainController.Instance.isUseSkin)
            {
                var pathTemp = string.Format("{0}_{1}", path, "Skin");
                retObj = UnityEngine.Resources.Load(pathTemp, typeof(T)) as T;
                if (retObj.IsNullOrDestroyed())
                {
                    retObj = UnityEngine.Resources.Load(path, typeof(T)) as T;
                }
            }
            else if (useAssetBundle)
            {
                retObj = AssetBundleLoaderManager.Instance.getResource<T>(path);
                // A bundle miss falls back to the same path in Resources.
                if (retObj.IsNullOrDestroyed())
                {
                    retObj = UnityEngine.Resources.Load(path, typeof(T)) as T;
                }
            }
            else
            {
                if (MainController.Instance.isUseSkin)
                {
                    var pathTemp = string.Format("{0}_{1}", path, "Skin");
                    retObj = UnityEngine.Resources.Load(pathTemp, typeof(T)) as T;
                }
                if (retObj.IsNullOrDestroyed())
                {
                    retObj = UnityEngine.Resources.Load(path, typeof(T)) as T;
                }
            }
            return retObj;
        }

        public UnityEngine.Object[] getResources(string path)
        {
            var retObjs = null as UnityEngine.Object[];
            if (MainController.Instance.isUseSkin)
            {
                var pathSkin = string.Format("{0}_{1}", path, "Skin");
                retObjs = UnityEngine.Resources.LoadAll(pathSkin);
                // A null or empty LoadAll result counts as a miss and triggers the unsuffixed
                // load.
                if (retObjs == null || retObjs.Length == 0)
                {
                    retObjs = UnityEngine.Resources.LoadAll(path);
                }
            }
            else if (useAssetBundle)
            {
                retObjs = AssetBundleLoaderManager.Instance.getResources(path);
                if (retObjs == null || retObjs.Length == 0)
                {
                    retObjs = UnityEngine.Resources.LoadAll(path);
                }
            }
            else
            {
                if (MainController.Instance.isUseSkin)
                {
                    var pathSkin = string.Format("{0}_{1}", path, "Skin");
                    retObjs = UnityEngine.Resources.LoadAll(pathSkin);
                }
                if (retObjs == null || retObjs.Length == 0)
                {
                    retObjs = UnityEngine.Resources.LoadAll(path);
                }
            }

            return retObjs;
        }

        public UnityEngine.GameObject getResourceClone(string path)
        {
            var retObj = null as UnityEngine.GameObject;
            if (string.IsNullOrEmpty(path)) return null;

            if (MainController.Instance.isUseSkin)
            {
                // getResource appends "_Skin" again, so with skin on, "a" leads to "a_Skin_Skin",
                // then "a_Skin", and finally "a" in the next step.
                var pathTemp = string.Format("{0}_{1}", path, "Skin");
                retObj = this.getResource<UnityEngine.GameObject>(pathTemp);
            }
            if(retObj == null)
            {
                retObj = this.getResource<UnityEngine.GameObject>(path);
            }
            if (retObj == null) return null;

            var retObjClone = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(retObj);
            retObjClone.name = retObj.name;
            // Release runs after Instantiate, so the copy exists first; it uses the unsuffixed
            // path even when a skin asset was the source.
            unloadResource(path);
            return retObjClone;
        }

        public UnityEngine.GameObject getResourceClone(UnityEngine.GameObject obj)
        {
            // There is no path here, so nothing is unloaded after cloning.
            if (obj.IsNullOrDestroyed())
            {
                return null;
            }
            var retObjClone = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(obj);
            retObjClone.name = obj.name;
            return retObjClone;
        }

        
    }
}
