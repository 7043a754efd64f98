/*
 * Registry for managers, kept in two dictionaries: one for MonoBehaviour managers, each on its own
 * GameObject under a root, and one for plain class managers. Add methods return the stored entry
 * or create, store and Init a new one; Get methods only look up, and Remove methods drop an entry.
 * Clear and Release call the same-named method on every stored manager, MonoBehaviour ones first,
 * then empty both dictionaries. Init must set a root before any MonoBehaviour manager can be
 * added.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

namespace QWLib
{
    public class ManagerList
    {
        /// <summary>
        /// Parent for GameObjects created by AddMonoManager; while it is null no MonoBehaviour
        /// manager can be added.
        /// </summary>
        GameObject _root = null;

        MonoObjMgrDict _monomgrList = new MonoObjMgrDict();         // AddModule<T> where T : MonoBehaviour, IManager
        ObjMgrDict<IManager> _mgrList = new ObjMgrDict<IManager>();       // AddModule<T> where T : class, IManager, new()

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(GameObject root)
        {
            // Setting the root and then clearing means a repeated Init discards every manager
            // registered so far, after calling Clear on each.
            this._root = root;
            this.Clear();
        }

        #region MONO MANAGER
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T AddMonoManager<T>(string name = null) where T : MonoBehaviour, IManager
        {
            // Without a root there is nowhere to attach the new GameObject, so null is returned
            // and nothing is created.
            if (this._root == null) return null;

            // The resolved key is used for the lookup and as the GameObject's name, so a repeated
            // call with the same T and name returns the stored component instead of creating
            // another.
            var mgrName = MonoObjMgrDict.GetName<T>(name);
            var mgr = this._monomgrList.GetModule<T>(mgrName);
            if (mgr.IsNullOrDestroyed())
            {
                var gobj = new GameObject(mgrName);
                gobj.transform.SetParent(this._root.transform);

                mgr = this._monomgrList.AddModule<T>(gobj, name);
                if (!mgr.IsNullOrDestroyed())
                {
                    // Init runs only for a newly added component; an existing one is returned
                    // untouched.
                    mgr.Init();
                }
            }
            return mgr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IT GetMonoIManager<T, IT>(string name = null) where T : MonoBehaviour, IT
        {
            return (IT)this._monomgrList.GetModule<T>(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetMonoManager<T>(string name = null) where T : MonoBehaviour, IManager
        {
            return this._monomgrList.GetModule<T>(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveMonoManager<T>(string name = null) where T : MonoBehaviour, IManager
        {
            this._monomgrList.RemoveModule<T>(name);
        }
        #endregion

        #region MANAGER
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T AddManager<T>(string name = null) where T : class, IManager, new()
        {
            // Same get-or-create rule as AddMonoManager but without a GameObject or root check:
            // only a newly created T gets Init, after it has been stored.
            var mgr = this._mgrList.GetModule<T>(name);
            if (mgr.IsNullOrDestroyed())
            {
                mgr = this._mgrList.AddModule<T>(name);
                if (!mgr.IsNullOrDestroyed())
                {
                    mgr.Init();
                }
            }
            return mgr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetManager<T>(string name = null) where T : class, IManager, new()
        {
            return this._mgrList.GetModule<T>(name);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IManager GetIManager<T>(string name = null) where T : class, IManager, new()
        {
            return this._mgrList.GetModule<T>(name);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IT GetIManager<T, IT>(string name = null) where T : class, IT, IManager, new()
        {
            return (IT)this._mgrList.GetModule<T>(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveManager<T>(string name = null) where T : class, IManager, new()
        {
            this._mgrList.RemoveModule<T>(name);
        }
        #endregion

        /// <summary>
        /// Every manager gets Clear while still stored, then both dictionaries are emptied, so the
        /// next Instance read on a manager base class creates a fresh manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void Clear()
        {
            // Monobehaviour Managers
            var monomgrs = this._monomgrList.GetModules();
            if (monomgrs != null)
            {
                for (int i = 0; i < monomgrs.Length; ++i)
                {
                    var behaviour = monomgrs[i];
                    if (behaviour != null)
                    {
                        // Stored entries are MonoBehaviours; only those that also implement
                        // IManager are cleared.
                        var manager = behaviour as IManager;
                        if (manager != null)
                        {
                            manager.Clear();
                        }
                    }
                }
            }

            // Manager
            var mgrs = this._mgrList.GetModules();
            if (mgrs != null)
            {
                for (int i = 0; i < mgrs.Length; ++i)
                {
                    var mgr = mgrs[i];
                    if (mgr != null)
                    {
                        mgr.Clear();
                    }
                }
            }
            this._monomgrList.Clear();
            this._mgrList.Clear();
        }

        /// <summary>
        /// Same pass as Clear but calling Release; a MonoManagerBase's Release also removes itself
        /// from this list and destroys its GameObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
            // Monobehaviour Managers
            var monomgrs = this._monomgrList.GetModules();
            if (monomgrs != null)
            {
                for (int i = 0; i < monomgrs.Length; ++i)
                {
                    var behaviour = monomgrs[i];
                    if (behaviour != null)
                    {
                        var manager = behaviour as IManager;
                        if (manager != null)
                        {
                            manager.Release();
                        }
                    }
                }
            }

            // Manager
            var mgrs = this._mgrList.GetModules();
            if (mgrs != null)
            {
                for (int i = 0; i < mgrs.Length; ++i)
                {
                    var mgr = mgrs[i];
                    if (mgr != null)
                    {
                        mgr.Release();
                    }
                }
            }
            this._monomgrList.Clear();
            this._mgrList.Clear();
        }

    }
}
