/*
 * Keeps one instance of each data module inside DataCenter, keyed by type name through ObjMgrDict,
 * and gives each module type a lazily created static accessor. DataModule<T>.Instance first asks
 * DataCenter.GetModule<T> and falls back to AddModule<T>. AddModule creates the module, registers
 * it with the Manager singleton's MgrFunc and then calls Init, which in turn runs the virtual
 * Clear. DataListModule and DataDictModule add a list or a keyed store of T2 records. Clear
 * empties that store, and OnLogout empties it through Clear.
 */
using QWLib;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using ValbeRo;

namespace QWData
{
    public class DataCenter : ManagerBase<DataCenter, IDataCenter>, IDataCenter
    {
        #region 数据成员
        /// <summary>数据模块管理</summary>
        private ObjMgrDict<IDataModule> _dataMoudle = new ObjMgrDict<IDataModule>();
        #endregion

        #region 公共方法
        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {

        }

        /// <summary>
        /// 获取模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetModule<T>() where T : class, IDataModule, new()
        {
            //返回
            return _dataMoudle.GetModule<T>();
        }

        /// <summary>
        /// 增加模块
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T AddModule<T>() where T : class, IDataModule, new()
        {
            // Returns the stored module if its key already exists; otherwise constructs a new T
            // and stores it.
            var module = _dataMoudle.AddModule<T>();
            // Registration comes before Init, and the cast requires the module to implement
            // IManager, as DataModule<T> does.
            Singleton<Manager>.Instance.MgrFunc.AddManager((IManager)module);
            module.Init();
            return module;
        }
        #endregion

        #region 析构函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~DataCenter()
        {
        }
        #endregion
    }

    /// <summary>
    /// T1 is the concrete module type used as the singleton key, so a subclass names itself there
    /// and Instance returns the subclass; T2 is the record type, kept in insertion order.
    /// </summary>
    public class DataListModule<T1, T2> : DataModule<T1> where T1 : class, IDataModule, new()
                                                         where T2 : class, new()
    {
        protected List<T2> _dataList = new List<T2>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddData(T2 data)
        {
            // Records that IsNullOrDestroyed reports are dropped silently; duplicates are not
            // checked, so the same record can be listed twice.
            if (data.IsNullOrDestroyed()) return;

            _dataList.Add(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            // base.Clear runs first, and because DataModule.Init calls the virtual Clear, the list
            // is also emptied at Init.
            base.Clear();
            _dataList.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T2[] GetDataList()
        {
            // Builds a new array on each call, so callers cannot change _dataList through it,
            // though the array holds the same record references.
            return _dataList.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T2 GetDataItem(object param)
        {
            // The list has no key to search by, so the base returns null; a subclass supplies
            // lookup by param by overriding this.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogout()
        {
            // Clears first, so the list is already empty when base.OnLogout runs.
            Clear();
            base.OnLogout();
        }
    }

    /// <summary>
    /// Stores T2 records under an arbitrary object key, with T1 playing the same singleton role as
    /// in DataListModule.
    /// </summary>
    public class DataDictModule<T1, T2> : DataModule<T1> where T1 : class, IDataModule, new()
                                                         where T2 : class, new()
    {
        protected Dictionary<object, T2> _dataDict = new Dictionary<object, T2>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AddData(object param, T2 data)
        {
            if (data.IsNullOrDestroyed()) return;

            // The indexer replaces any record already under param, so the last AddData for a key
            // wins; a null param makes the Dictionary throw ArgumentNullException.
            _dataDict[param] = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            base.Clear();
            _dataDict.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T2[] GetDataList()
        {
            // Copies the values into a new array, in the Dictionary's enumeration order, which is
            // not guaranteed to match insertion order.
            return _dataDict.Values.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual T2 GetDataItem(object param)
        {
            // An unknown key returns null rather than throwing.
            if (_dataDict.ContainsKey(param))
                return _dataDict[param];
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogout()
        {
            Clear();
            base.OnLogout();
        }
    }

    /// <summary>
    /// Base for each data module: a per-T singleton plus empty virtual hooks for connect, login,
    /// hall and game events that subclasses override.
    /// </summary>
    public class DataModule<T> : IDataModule, IManager where T : class, IDataModule, new()
    {
        #region 单例
        /// <summary>
        /// Static fields are separate for each closed generic type, so DataModule&lt;A&gt; and
        /// DataModule&lt;B&gt; each hold their own s_instance.
        /// </summary>
        private static T s_instance = null;

        /// <summary>
        /// 是否已创建单例
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCreatedInstance()
        {
            return !s_instance.IsNullOrDestroyed();
        }
        /// <summary>
        /// 同步访问单例
        /// </summary>
        public static T instanceNotAuto
        {
            // Returns the cached instance without creating one, so it is null until Instance has
            // been read.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return DataModule<T>.s_instance; }
        }
        /// <summary>
        /// 同步访问单例
        /// </summary>
        public static T Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The first read looks the module up in DataCenter and calls AddModule only if
                // nothing is stored there, which also registers and initializes it; a cached
                // instance reported destroyed triggers the same lookup again.
                if (s_instance.IsNullOrDestroyed())
                {
                    s_instance = DataCenter.Instance.GetModule<T>();
                    if (s_instance.IsNullOrDestroyed())
                    {
                        s_instance = DataCenter.Instance.AddModule<T>();
                    }
                }
                return s_instance;
            }
        }
        #endregion

        #region 析构函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~DataModule()
        {
            // On finalization, unregisters this module from the Manager's MgrFunc, the counterpart
            // of the AddManager call in DataCenter.AddModule.
            Singleton<Manager>.Instance.MgrFunc.RemoveManager(this);
        }
        #endregion
        
        #region 公共方法
        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init()
        {
            // This is a virtual call, so a subclass's Clear, such as the list or dictionary reset,
            // runs at initialization.
            this.Clear();
        }

        /// <summary>
        /// 释放
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Release()
        {
        }

        /// <summary>
        /// 清理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Clear()
        {
        }

        /// <summary>
        /// 连接服务器成功
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnConnect(ServInfo serv)
        {
        }

        /// <summary>
        /// 断开服务器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDisconnect(ServInfo serv)
        {
        }

        /// <summary>
        /// 连接服务器失败
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnConnectFailed(ServInfo serv)
        {
        }

        /// <summary>
        /// 登录成功
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnLogin()
        {

        }

        /// <summary>
        /// 登出
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnLogout()
        {

        }

        /// <summary>
        /// 进入大厅
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnterHall()
        {

        }

        /// <summary>
        /// 离开大厅
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnLeaveHall()
        {

        }

        /// <summary>
        /// 进入游戏房间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnterGame()
        {

        }

        /// <summary>
        /// 离开游戏房间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnLeaveGame()
        {

        }
        #endregion
    }
}
