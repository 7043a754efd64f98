#if belnora
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Beebyte.Obfuscator;

namespace QWLib
{
    /// <summary>
    /// 对象池类
    /// </summary>
    public class Pool : QWMonoBehaviour
    {
        //生成对象池的预制物品
        private GameObject _prefab;
        //第一个生成的物品，作为之后复制的模板
        private GameObject _firstObj;
        //生成复制对象本地缩放
        private Vector3 _initLocalScale;

        /// <summary>
        /// 对象池的所能承载的最大数量
        /// </summary>
        public uint capacity { get; set; }

        /// <summary>
        /// 对象池是否已经建立
        /// </summary>
        public bool isInit
        {
            get
            {
                if (_firstObj.IsNullOrDestroyed() && _transform.childCount == 0 && _prefab.IsNullOrDestroyed())
                    return false;
                return true;
            }
        }

        //初始化这个池子
        public void init(GameObject prefab, uint number = 0)
        {
            _prefab = prefab;
            this.Clear();
            this.gameObject.layer = prefab.layer;
            if (_prefab != null)
                StartCoroutine(createGameObj(number));
        }

        public void ClearCache()
        {
            _prefab = null;
        }

        /// <summary>
        /// 初始化对象
        /// </summary>
        /// <param name="number">需要初始化的数量</param>
        IEnumerator createGameObj(uint number)
        {
            for (uint i = 0; i < number; i++)
            {
                yield return new WaitForSeconds(0.1f);
                addObject(newGameObj());
            }
            yield break;
        }

        //根据预制体生成物体
        PoolItem newGameObj()
        {
            GameObject go = null;
            if (_firstObj.IsNullOrDestroyed())
            {
                if (!_prefab.IsNullOrDestroyed())
                {
                    go = Instantiate(_prefab, _transform);
                    go.name = _prefab.name;
                    _firstObj = go;
                    _initLocalScale = go.transform.localScale;
                    ClearCache();
                }
            }
            else
            {
                go = Instantiate(_firstObj, _transform);
                go.name = _firstObj.name;
            }
            if (go.IsNullOrDestroyed())
                return null;
            go.SetActive(false);
            go.transform.localPosition = Vector3.zero;
            var component = go.GetComponent<PoolItem>();
            if (component == null)
            {
                component = go.AddComponent<PoolItem>();
                component.initLocalScale = _initLocalScale;
            }
            component.Reset();
            component.poolName = this.name;
            return component;
        }

        /// <summary>
        /// 回收复制的对象到池子中
        /// </summary>
        public void addObject(PoolItem item)
        {
            if (item == null)
                return;
            if (_transform.childCount >= capacity)
            {
                Destroy(item.gameObject);
                return;
            }
            var gameObject = item.gameObject;
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            gameObject.transform.SetParent(_transform);
            gameObject.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// 从池子中获取一个对象
        /// </summary>
        public GameObject getObject()
        {
            PoolItem component;
            if (_transform.childCount == 0)
            {
                component = newGameObj();
            }
            else
            {
                var child = _transform.GetChild(0);
                if (child != null)
                {
                    child.SetParent(null);
                    return child.gameObject;
                }
                return null;
            }
            if (component == null)
                return null;
            component.transform.SetParent(null);
            return component.gameObject;
        }

        public void Clear()
        {
        }
    }

    /// <summary>
    /// 加入对象池的对象，支持延迟回收
    /// </summary>
    public class PoolItem : MonoBehaviour
    {
        //回收时候恢复
        public Vector3 initLocalScale;

        //给自身回收脚本赋值对象池名称
        public string poolName { get; set; }

        /// <summary>
        /// 设置延迟回收
        /// </summary>
        /// <param name="hideDelay">延迟时间</param>
        public void initDelayHide(float hideDelay)
        {
            if (IsInvoking())
                CancelInvoke();
            CancelInvoke();
            if (hideDelay > 0)
                Invoke(nameof(OnRecycle), hideDelay);
        }

        public void Reset()
        {
            transform.localScale = initLocalScale;
        }

        /// <summary>
        /// 回收入对象池中
        /// </summary>
        [SkipRename]
        void OnRecycle()
        {
            CancelInvoke();
            gameObject.SetActive(false);
            MonoManagerBase<PoolManager, IPoolManager>.Instance.recycle(this, 0f);
        }
    }
}
#endif
