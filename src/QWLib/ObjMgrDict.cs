/*
 * Provides two string-keyed registries of get-or-create modules. ObjMgrDict<T> builds plain
 * objects with new, while MonoObjMgrDict attaches MonoBehaviour components to a GameObject and
 * destroys them on Clear or RemoveModule. In both, GetName turns a missing name into the type's
 * short Name, so a module is found again by passing the same type with the same name, or with
 * none. AddModule first tries GetModule and creates a module only when nothing usable is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QWLib
{
    /// <summary>
    /// 对象管理基类 Dictionary[string, T]
    /// </summary>
    public class ObjMgrDict<T> where T: class
    {
        #region 数据成员
        /// <summary>
        /// Values are stored as T and cast back with as on lookup.
        /// </summary>
        protected Dictionary<string, T> _moduleList = new Dictionary<string, T>();
        #endregion

        #region 公共方法
        /// <summary>
        /// 清空
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Clear()
        {
            _moduleList.Clear();
        }

        ///<summary>
        ///增加子模块
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T1 AddModule<T1>(string name = null) where T1 : class, T, new()
        {
            // A second AddModule with the same type and name returns the first instance.
            T1 module = GetModule<T1>(name);
            if (!module.IsNullOrDestroyed()) return module;

            string key = GetName<T1>(name);
            module = new T1();
            // Overwrites any entry under key that failed the check above, such as one holding a
            // different type.
            _moduleList[key] = module;
            return module;
        }

        /// <summary>
        /// 获取子模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T1 GetModule<T1>(string name = null) where T1 : class, T
        {
            string key = GetName<T1>(name);
            // The as cast yields null when the stored object is not a T1: after AddModule<A>("x"),
            // GetModule<B>("x") returns null even though the key exists.
            if (_moduleList.ContainsKey(key))
                return _moduleList[key] as T1;
            return null;
        }

        /// <summary>
        /// 删除子模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T1 RemoveModule<T1>(string name = null) where T1 : class, T
        {
            string key = GetName<T1>(name);
            if (_moduleList.ContainsKey(key))
            {
                var module = _moduleList[key] as T1;
                // Only drops the dictionary's reference; any cleanup of the returned module is
                // left to the caller.
                _moduleList.Remove(key);
                return module;
            }
            return null;
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName<T1>(string name = null) where T1 : class, T
        {
            string key = name;
            // When name.IsNullOrEmpty() is true, the key is typeof(T1).Name, which omits namespace
            // and generic arguments (List<int> gives "List`1"), so types sharing a short name
            // share a key.
            if (name.IsNullOrEmpty())
            {
                var typeT = typeof(T1);
                key = typeT.Name;
            }
            return key;
        }

        /// <summary>
        /// 获取子模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T[] GetModules()
        {
            var modules = _moduleList.Values.ToArray();
            return modules;
        }
        #endregion
    }
    /// <summary>
    /// 对象管理基类 Dictionary[string, MonoBehaviour]
    /// </summary>
    public class MonoObjMgrDict
    {
        #region 数据成员
        /// <summary>
        /// Target GameObject for AddModule without a root, and the condition for Clear's destroy
        /// pass.
        /// </summary>
        protected GameObject _root;
        protected Dictionary<string, MonoBehaviour> _moduleList = new Dictionary<string, MonoBehaviour>();
        #endregion

        #region 公共方法
        /// <summary>
        /// 清空
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Clear()
        {
            // Components are destroyed only when _root is set, but the dictionary is emptied
            // either way; Unity applies Destroy at the end of the frame.
            if (_root != null)
            {
                foreach (var item in _moduleList)
                {
                    UnityEngine.Object.Destroy(item.Value);
                }
            }
            _moduleList.Clear();
        }

        ///<summary>
        ///增加子模块
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T AddModule<T>(string name = null) where T : MonoBehaviour
        {
            T module = GetModule<T>(name);
            // A stored component that IsNullOrDestroyed reports counts as absent and is replaced
            // under the same key.
            if (!module.IsNullOrDestroyed()) return module;
            // With no root, nothing is created and null is returned.
            if (_root.IsNullOrDestroyed()) return null;

            string key = GetName<T>(name);
            module = _root.AddComponent<T>();
            _moduleList[key] = module;
            return module;
        }

        ///<summary>
        ///增加子模块
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T AddModule<T>(GameObject root, string name = null) where T : MonoBehaviour
        {
            // Unlike the overload above, the caller picks the GameObject, yet an existing module
            // under the key is returned even if it sits on another object.
            string key = GetName<T>(name);
            T module = GetModule<T>(name);
            if (!module.IsNullOrDestroyed()) return module;
            if (root.IsNullOrDestroyed()) return null;

            module = root.AddComponent<T>();
            _moduleList[key] = module;
            return module;
        }

        /// <summary>
        /// 获取子模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T GetModule<T>(string name = null) where T : MonoBehaviour
        {
            string key = GetName<T>(name);
            if (_moduleList.ContainsKey(key))
            {
                return _moduleList[key] as T;
            }
            return null;
        }

        /// <summary>
        /// 删除子模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoveModule<T>(string name = null) where T : MonoBehaviour
        {
            string key = GetName<T>(name);
            if (_moduleList.ContainsKey(key))
            {
                // Unity's Destroy takes effect at the end of the frame; an unknown key does
                // nothing.
                UnityEngine.Object.Destroy(_moduleList[key]);
            }
        }

        /// <summary>
        /// 获取名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetName<T>(string name = null) where T : MonoBehaviour
        {
            string key = name;
            if (name.IsNullOrEmpty())
            {
                var typeT = typeof(T);
                key = typeT.Name;
            }
            return key;
        }

        /// <summary>
        /// 获取子模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MonoBehaviour[] GetModules()
        {
            // Copies the current values into a new array.
            var modules = _moduleList.Values.ToArray();
            return modules;
        }
        #endregion
    }
}
