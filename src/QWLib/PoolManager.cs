/*
 * Keeps one Pool per name, each a child object under this manager, and hands out and takes back
 * pooled GameObjects. A pool is created on the first request for a name and gets its template on
 * first use, either a new object carrying component T or a prefab loaded through ResourceManager.
 * recycle routes an object back by its PoolItem's poolName, destroys it when it has no PoolItem,
 * or defers the return through initDelayHide.
 */
using UnityEngine;

namespace QWLib
{

    ///
    /// 对象池管理器
    ///
    public class PoolManager : MonoManagerBase<PoolManager, IPoolManager>, IPoolManager
    {
        /// <summary>
        /// Keyed by the name, resource path or prefab name passed to whichever getter first created
        /// the entry.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Pool> _poolList = new System.Collections.Generic.Dictionary<string, Pool>();

        //初始化
        protected override void onAwake()
        {
            base.onAwake();
            // Each pool object is added under this transform, so this places the whole pool
            // hierarchy at (1000, 1000, 1000).
            _transform.localPosition = new Vector3(1000, 1000, 1000);
            Clear();
        }

        public override void Clear()
        {
            // Clears each pool's contents and drops the entries, but does not destroy the pool
            // GameObjects as releasePool does.
            foreach (var item in _poolList)
            {
                if (item.Value != null)
                {
                    item.Value.Clear();
                }
            }
            _poolList.Clear();
        }

        public override void Release()
        {
            this.Clear();
        }

        public override void OnLeaveGame()
        {
            base.OnLeaveGame();
            this.clearCache();
        }

        public override void OnLeaveHall()
        {
            base.OnLeaveHall();
        }

        private void clearCache()
        {
        }
        //-------------------------- 游戏对象 -------------------------
        public GameObject getGameObject<T>(string name, uint capacity = 20) where T : MonoBehaviour
        {
            if (string.IsNullOrEmpty(name))
                return null;
            Pool pool = this.getPool(name, capacity);
            if (pool == null)
            {
                return null;
            }
            // First use of this name: a fresh object with T becomes the template, then goes
            // through recycle, which destroys it unless it carries a PoolItem.
            if (!pool.isInit)
            {
                GameObject b = new GameObject(name);
                b.AddComponent<T>();
                pool.init(b);
                this.recycle(b);
            }
            return pool.getObject();
        }

        //获取新GameObject, 加载资源如果在对象池没有对象，从该g_ResourceManager加载，并从进入
        public GameObject getGameObject(string resPath, uint capacity = 20)
        {
            if (string.IsNullOrEmpty(resPath))
            {
                return null;
            }
            Pool pool = this.getPool(resPath, capacity);
            if (pool == null)
            {
                return null;
            }
            if (!pool.isInit)
            {
                GameObject pb = ResourceManager.Instance.getResource<GameObject>(resPath);
                if (!pb.IsNullOrDestroyed())
                {
                    pool.init(pb);
                }
                // The resource is unloaded whether or not loading returned a live prefab.
                ResourceManager.Instance.unloadResource(resPath);
            }
            return pool.getObject();
        }

        //回收Game Object(必须是从对象池中获取的GameObject)
        /// <summary>
        /// 缓存的对象，被销毁后行为未定义
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="t"></param>
        public void recycle(GameObject obj, float t = 0f)
        {
            if (obj.IsNullOrDestroyed())
            {
                return;
            }
            PoolItem item = obj.GetComponent<PoolItem>();
            if (item == null)
            {
                Object.Destroy(obj);
                return;
            }
            // A positive delay hands the item to initDelayHide and returns at once; zero or
            // negative returns it to its pool now.
            if (t > 0f)
            {
                item.initDelayHide(t);
                return;
            }
            this.recycle(item, 0f);
        }

        public void recycle(PoolItem item, float t = 0f)
        {
            if (item.IsNullOrDestroyed())
            {
                return;
            }
            if (t > 0f)
            {
                item.initDelayHide(t);
                return;
            }
            // Creates a pool with capacity 20 if none exists for poolName; the result is null only
            // for an empty poolName, and then the object is destroyed.
            Pool pool = this.getPool(item.poolName, 20);
            if (pool == null)
            {
                Object.Destroy(item.gameObject);
            }
            else
            {
                pool.addObject(item);
            }
            // Reset runs on both branches, after pooling or after scheduling destruction.
            item.Reset();
        }

        private Pool getPrebPool(GameObject prefab, int initNum, uint capacity)
        {
            if (prefab == null)
            {
                return null;
            }
            Pool pool = this.getPool(prefab.name, capacity);
            if (pool == null)
            {
                return null;
            }
            // An existing pool is returned as is, so initNum only applies on the call that first
            // initialises it.
            if (pool.isInit)
            {
                return pool;
            }
            pool.init(prefab, (uint)initNum);
            return pool;
        }

        //从对象池获取一个对象池, 如果没有，动态创建
        private Pool getPool(string name, uint capacity)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Pool pool = null;
            if (this._poolList.TryGetValue(name, out pool))
            {
                return pool;
            }
            GameObject gameObject = UITools.addChild(_transform, name);
            pool = gameObject.AddComponent<Pool>();
            // Capacity is fixed at creation; later calls for the same name with another capacity
            // leave it unchanged.
            pool.capacity = capacity;
            this._poolList[name] = pool;
            return pool;
        }

        public void releasePool(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (!this._poolList.ContainsKey(name))
            {
                return;
            }
            Pool pool = this._poolList[name];
            this._poolList.Remove(name);
            // The entry is removed first, so a later request for this name builds a new pool.
            Object.Destroy(pool.gameObject);
        }
    }
}
