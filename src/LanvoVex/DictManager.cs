/*
 * Loads JSON configuration tables from the "Json/<TypeName>" resource and caches the parsed rows
 * in one of three shapes: a flat list, a map keyed by a uint property, or a map of lists grouped
 * by such a property. DictManager creates each cache the first time it is requested, registering
 * it under the row type's name, and runs initList only then, so later calls return the cached data
 * even if they pass a different key enum. Query helpers resolve a property by reflection through
 * DictParam or DictMultParams and scan the flat list for rows whose value matches. Clear and the
 * leave-game and leave-hall hooks drop every cache, so the next request reads the file again.
 */
using QWLib;
using static QWLib.Utility;
using L = LitJson;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace LanvoVex
{
    /// <summary>
    /// Holds one row per key value, where the key is a uint read from the property that initList is
    /// told to use; rows with the same key value overwrite each other.
    /// </summary>
    public class DictDictBase<T> : IDictDictBase where T : class, IDictBase, new()
    {
        /// <summary>
        /// The type name is both the resource file name and the name DictManager registers this
        /// cache under.
        /// </summary>
        String _filename = typeof(T).Name;
        String _filePath;
        Dictionary<UInt32, T> _dataDict = new Dictionary<UInt32, T>();

        public String filename
        {
            get { return _filename; }
        }

        public void Clear()
        {
            this._dataDict.Clear();
        }

        /// <summary>
        /// Returns false only when T has no property with the requested name. A missing asset or
        /// JSON that parses to null still returns true and leaves the dictionary empty.
        /// </summary>
        public bool initList(Enum key)
        {
            bool ret = true;

            var type = typeof(T);
            // The property name is the text that EnumTool.GetDescription gives for key, looked up
            // as a public property of T.
            var property = type.GetProperty(EnumTool.GetDescription(key));
            if (property == null)
            {
                return false;
            }

            // The dictionary is cleared only after the property check passes, so a call with a bad
            // key keeps the previous contents.
            this._dataDict.Clear();

            this._filePath = string.Format("Json/{0}", this.filename);
            TextAsset asset = ResourceManager.Instance.getResource<TextAsset>(this._filePath);
            if (asset == null)
            {
                // The resource is unloaded even when nothing was loaded, and on every other path
                // as well.
                ResourceManager.Instance.unloadResource(this._filePath);
                return true;
            }

            L.JsonData jarr = L.JsonMapper.ToObject(asset.text);
            // Only the parsed JsonData is used after this point, so the asset is released straight
            // after parsing.
            ResourceManager.Instance.unloadResource(this._filePath);
            if (jarr == null)
            {
                return true;
            }

            for (int i = 0; i < jarr.Count; ++i)
            {
                var data = new T();
                data.init(jarr[i]);

                // For example, with a key whose description is an id property, rows with ids 7
                // then 7 leave only the second row at key 7. Convert.ToUInt32 throws
                // OverflowException on a negative value.
                UInt32 valid = Convert.ToUInt32(property.GetValue(data, null));
                this._dataDict[valid] = data;
            }

            return ret;
        }

        public Dictionary<UInt32, T> getDataList()
        {
            return this._dataDict;
        }
    }

    /// <summary>
    /// Like DictDictBase, but it keeps every row: rows that share a key value are collected into a
    /// list in file order.
    /// </summary>
    public class DictDictListBase<T> : IDictDictListBase where T : class, IDictBase, new()
    {
        String _filename = typeof(T).Name;
        String _filePath;
        Dictionary<UInt32, List<T>> _dataDictList = new Dictionary<UInt32, List<T>>();

        public String filename
        {
            get { return _filename; }
        }

        public void Clear()
        {
            this._dataDictList.Clear();
        }

        public bool initList(Enum key)
        {
            bool ret = true;

            var type = typeof(T);
            var property = type.GetProperty(EnumTool.GetDescription(key));
            if (property == null)
            {
                return false;
            }

            this._dataDictList.Clear();

            this._filePath = string.Format("Json/{0}", this.filename);
            TextAsset asset = ResourceManager.Instance.getResource<TextAsset>(this._filePath);
            if (asset == null)
            {
                ResourceManager.Instance.unloadResource(this._filePath);
                return true;
            }

            L.JsonData jarr = L.JsonMapper.ToObject(asset.text);
            ResourceManager.Instance.unloadResource(this._filePath);
            if (jarr == null)
            {
                return true;
            }

            for (int i = 0; i < jarr.Count; ++i)
            {
                var data = new T();
                data.init(jarr[i]);

                UInt32 valid = Convert.ToUInt32(property.GetValue(data, null));
                // For rows whose key values are 3, 5 and 3, the result is {3: [row0, row2], 5:
                // [row1]}.
                if (!this._dataDictList.ContainsKey(valid))
                {
                    this._dataDictList[valid] = new List<T>();
                }
                this._dataDictList[valid].Add(data);
            }

            return ret;
        }

        public Dictionary<UInt32, List<T>> getDataList()
        {
            return this._dataDictList;
        }
    }

    /// <summary>
    /// Keeps all rows in file order without any key. DictManager's parameter queries scan this
    /// list.
    /// </summary>
    public class DictListBase<T> : IDictListBase where T : class, IDictBase, new()
    {
        String _filename = typeof(T).Name;
        String _filePath;
        List<T> _dataList = new List<T>();

        public String filename
        {
            get { return _filename; }
        }

        public void Clear()
        {
            this._dataList.Clear();
        }

        public bool initList()
        {
            bool ret = true;

            this._dataList.Clear();

            this._filePath = string.Format("Json/{0}", this.filename);
            TextAsset asset = ResourceManager.Instance.getResource<TextAsset>(this._filePath);
            if (asset == null)
            {
                ResourceManager.Instance.unloadResource(this._filePath);
                return true;
            }

            L.JsonData jarry = L.JsonMapper.ToObject(asset.text);
            ResourceManager.Instance.unloadResource(this._filePath);
            // Unlike the keyed variants, a null parse returns false here, and the list stays
            // empty.
            if (jarry == null)
            {
                return false;
            }

            // The list is sized to the row count before the loop, so it does not have to grow
            // while rows are added.
            this._dataList.Capacity = jarry.Count;
            for (int i = 0; i < jarry.Count; ++i)
            {
                T data = new T();
                data.init(jarry[i]);

                this._dataList.Add(data);
            }
            return ret;
        }

        public List<T> getDataList()
        {
            return this._dataList;
        }
    }

    public class DictManager : ManagerBase<DictManager, IDictManager>, IDictManager
    {
        /// <summary>
        /// There is one registry per cache shape, and each is keyed by the row type's name. The
        /// same T can therefore have a list, a dict and a dict-of-lists cache at the same time.
        /// </summary>
        ObjMgrDict<IDictListBase> _dictList = new ObjMgrDict<IDictListBase>();
        ObjMgrDict<IDictDictBase> _dictDict = new ObjMgrDict<IDictDictBase>();
        ObjMgrDict<IDictDictListBase> _dictDictList = new ObjMgrDict<IDictDictListBase>();

        /// <summary>
        /// Each cached table is emptied before its registry is cleared. The getters then find no
        /// module and build and load a new one.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            IDictListBase[] subDicts = this._dictList.GetModules();
            for (int i = 0, count = subDicts.Length; i < count; ++i)
            {
                subDicts[i].Clear();
            }
            this._dictList.Clear();

            IDictDictBase[] subDictDicts = this._dictDict.GetModules();
            for (int i = 0, count = subDictDicts.Length; i < count; ++i)
            {
                subDictDicts[i].Clear();
            }
            this._dictDict.Clear();

            IDictDictListBase[] subDictDictLists = this._dictDictList.GetModules();
            for (int i = 0, count = subDictDictLists.Length; i < count; ++i)
            {
                subDictDictLists[i].Clear();
            }
            this._dictDictList.Clear();
        }

        /// <summary>
        /// 取配置dict
        /// </summary>
        public Dictionary<UInt32, T> getDictDict<T>(Enum key) where T : class, IDictBase, new()
        {
            // key is used only when the cache is first created; the result of initList is ignored,
            // so a missing property leaves an empty dictionary registered and returned from then
            // on.
            IDictDictBase subDict = this._dictDict.GetModule<DictDictBase<T>>(typeof(T).Name);
            if (subDict == null)
            {
                subDict = this._dictDict.AddModule<DictDictBase<T>>(typeof(T).Name);
                subDict.initList(key);
            }

            // The as-cast gives null when the registered module is not a DictDictBase<T>, and in
            // that case the method returns null.
            var curDict = subDict as DictDictBase<T>;
            if (curDict == null)
            {
                return null;
            }

            return curDict.getDataList();
        }

        /// <summary>
        /// 取配置dictlist
        /// </summary>
        public Dictionary<UInt32, List<T>> getDictDictList<T>(Enum key) where T : class, IDictBase, new()
        {
            // Works the same way as getDictDict, but returns the grouped cache, so duplicate key
            // values are kept.
            IDictDictListBase subDictList = this._dictDictList.GetModule<DictDictListBase<T>>(typeof(T).Name);
            if (subDictList == null)
            {
                subDictList = this._dictDictList.AddModule<DictDictListBase<T>>(typeof(T).Name);
                subDictList.initList(key);
            }

            var curDictList = subDictList as DictDictListBase<T>;
            if (curDictList == null)
            {
                return null;
            }

            return curDictList.getDataList();
        }

        /// <summary>
        /// 取配置List
        /// </summary>
        public List<T> getDictList<T>() where T : class, IDictBase, new()
        {
            // The flat list needs no key, so a single cache serves all parameter queries on T.
            IDictListBase subList = this._dictList.GetModule<DictListBase<T>>(typeof(T).Name);
            if (subList == null)
            {
                subList = this._dictList.AddModule<DictListBase<T>>(typeof(T).Name);
                subList.initList();
            }

            var curList = subList as DictListBase<T>;
            if (curList == null)
            {
                return null;
            }

            return curList.getDataList();
        }

        /// <summary>
        /// 释放一个字典
        /// </summary>
        public void realeaseDict<T>() where T : class, IDictBase, new()
        {
            // Only the flat-list cache is handled here. Keyed caches built for T by getDictDict or
            // getDictDictList stay registered.
            IDictListBase subList = this._dictList.GetModule<DictListBase<T>>(null);
            if (!subList.IsNullOrDestroyed())
            {
                subList.Clear();
                this._dictList.RemoveModule<DictListBase<T>>(null);
            }
        }

        /// <summary>
        /// 取配置(通过附带参数)
        /// </summary>
        /// <param name="key">参数字段名</param>
        /// <param name="param">参数内容</param>
        /// <returns>对应配置</returns>
        public T getConfig<T>(Enum key, object param) where T : class, IDictBase, new()
        {
            // Returns null when T has no property with the given name. Otherwise it does a linear
            // scan and returns the first row in file order whose converted value equals param.
            DictParam dictParam = new DictParam();
            dictParam.key = EnumTool.GetDescription(key);
            dictParam.param = param;
            if (!dictParam.init<T>())
            {
                return null;
            }

            var list = this.getDictList<T>();
            if (list == null)
            {
                return null;
            }

            int count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                if (dictParam.Equals(list[i]))
                {
                    return list[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 取配置(通过ID)
        /// </summary>
        /// <param name="key">唯一主健字段名</param>
        /// <param name="id">对应配置唯一ID</param>
        /// <returns>对应配置</returns>
        public T getConfigById<T>(Enum key, UInt32 id) where T : class, IDictBase, new()
        {
            // Lookup goes through the keyed cache, so it is a hash lookup rather than a scan. An
            // unknown id returns null.
            var curDict = this.getDictDict<T>(key);
            if (curDict == null)
            {
                return null;
            }

            if (curDict.ContainsKey(id))
            {
                return curDict[id];
            }

            return null;
        }

        /// <summary>
        /// 取配置(通过ID， 用于不唯一的情况)
        /// </summary>
        /// <param name="key">主健字段名</param>
        /// <param name="id">对应配置ID</param>
        /// <returns>对应配置</returns>
        public T[] getConfigsById<T>(Enum key, UInt32 id) where T : class, IDictBase, new()
        {
            // Returns a new array copied from the group's list, so changing it does not touch the
            // cache. An id with no rows returns null, not an empty array.
            Dictionary<uint, List<T>> dict = this.getDictDictList<T>(key);
            if (dict == null)
            {
                return null;
            }

            if (dict.ContainsKey(id))
            {
                return dict[id].ToArray();
            }

            return null;
        }

        /// <summary>
        /// 取配置(通过附带参数)
        /// </summary>
        /// <param name="key">参数字段名</param>
        /// <param name="param">参数内容</param>
        /// <returns>对应配置</returns>
        public T[] getConfigs<T>(Enum key, object param) where T : class, IDictBase, new()
        {
            // Returns an empty array when no row matches, but null when the property cannot be
            // resolved.
            DictParam dictParam = new DictParam();
            dictParam.key = EnumTool.GetDescription(key);
            dictParam.param = param;
            if (!dictParam.init<T>())
            {
                return null;
            }

            var list = this.getDictList<T>();
            if (list == null)
            {
                return null;
            }

            int count = list.Count;
            List<T> data = new List<T>();
            for (int i = 0; i < count; ++i)
            {
                if (dictParam.Equals(list[i]))
                {
                    data.Add(list[i]);
                }
            }

            return data.ToArray();
        }

        /// <summary>
        /// 取配置(通过附带参数)
        /// </summary>
        /// <param name="paramList">参数列表</param>
        /// <returns>对应配置</returns>
        public T getConfig<T>(DictMultParams paramList) where T : class, IDictBase, new()
        {
            // Every parameter must match the same row (AND). A DictMultParams with no parameters
            // matches the first row in the list.
            if (paramList.IsNullOrDestroyed())
            {
                return null;
            }

            if (!paramList.init<T>())
            {
                return null;
            }

            var list = this.getDictList<T>();
            if (list == null)
            {
                return null;
            }

            int count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                if (paramList.Equals(list[i]))
                {
                    return list[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 取配置(通过附带参数)
        /// </summary>
        /// <param name="paramList">参数列表</param>
        /// <returns>对应配置</returns>
        public T[] getConfigs<T>(DictMultParams paramList) where T : class, IDictBase, new()
        {
            // Collects every row that satisfies all parameters, in file order. It returns an empty
            // array when none match.
            if (paramList.IsNullOrDestroyed())
            {
                return null;
            }

            if (!paramList.init<T>())
            {
                return null;
            }

            var list = this.getDictList<T>();
            if (list == null)
            {
                return null;
            }

            int count = list.Count;
            List<T> data = new List<T>();
            for (int i = 0; i < count; ++i)
            {
                if (paramList.Equals(list[i]))
                {
                    data.Add(list[i]);
                }
            }

            return data.ToArray();
        }

        /// <summary>
        /// Leaving the game or the hall drops every cached table. Config read after that is loaded
        /// again from the resources.
        /// </summary>
        public override void OnLeaveGame()
        {
            base.OnLeaveGame();
            this.Clear();
        }

        public override void OnLeaveHall()
        {
            base.OnLeaveHall();
            this.Clear();
        }
    }

    public class DictMultParams
    {
        /// <summary>
        /// Parameters are resolved in the order added, and all of them are combined with AND in
        /// Equals.
        /// </summary>
        List<DictParam> _paramList = new List<DictParam>();

        public void addParam(Enum key, object param)
        {
            DictParam dictParam = new DictParam();
            dictParam.key = EnumTool.GetDescription(key);
            dictParam.param = param;
            this._paramList.Add(dictParam);
        }

        /// <summary>
        /// Stops at the first parameter whose property is missing. Parameters before it have
        /// already been resolved.
        /// </summary>
        public bool init<T>() where T : class, IDictBase, new()
        {
            int count = this._paramList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (!this._paramList[i].init<T>())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A row matches only if every parameter's value is equal to the row's value, so the first
        /// mismatch returns false.
        /// </summary>
        public bool Equals<T>(T data) where T : class, IDictBase, new()
        {
            if (data.IsNullOrDestroyed())
            {
                return false;
            }

            int count = this._paramList.Count;
            for (int i = 0; i < count; ++i)
            {
                if (!this._paramList[i].Equals(data))
                {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// key holds a property name and param the raw value to look for. property and destParam are
    /// filled by init, which must succeed before Equals is called.
    /// </summary>
    public class DictParam
    {
        public string key;
        public object param;
        public PropertyInfo property;
        public object destParam;

        public DictParam()
        {
        }

        public bool init<T>() where T : class, IDictBase, new()
        {
            Type type = typeof(T);
            // GetProperty finds only public properties, and it matches the name exactly as
            // written.
            this.property = type.GetProperty(this.key);
            if (this.property.IsNullOrDestroyed())
            {
                return false;
            }

            // The wanted value is converted to the property's own type here, so Equals compares
            // values of the same type.
            this.destParam = this.getDestParam(property.PropertyType, param);

            return true;
        }

        /// <summary>
        /// For example, param "12" with an int property becomes a boxed int 12, and Convert throws
        /// FormatException for "abc". Types other than string, int and float pass through
        /// unchanged. A boxed int 5 therefore never equals a uint property's value 5, because boxed
        /// Equals also compares the type.
        /// </summary>
        private object getDestParam(Type type, object param)
        {
            object destParam = null;
            if (type == typeof(string))
            {
                destParam = Convert.ToString(param);
            }
            else if (type == typeof(int))
            {
                destParam = Convert.ToInt32(param);
            }
            else if (type == typeof(float))
            {
                destParam = Convert.ToSingle(param);
            }
            else
            {
                destParam = param;
            }

            return destParam;
        }

        public bool Equals<T>(T data) where T : class, IDictBase, new()
        {
            if (data.IsNullOrDestroyed())
            {
                return false;
            }

            // A row whose property value is null never matches. Otherwise the check uses the value
            // type's Equals against destParam.
            var val = this.property.GetValue(data, null);
            return !val.IsNullOrDestroyed() && val.Equals(this.destParam);
        }
    }

    /// <summary>
    /// This is the base row type. init does nothing here, and subclasses override it to read their
    /// fields from one JSON element.
    /// </summary>
    public class tDictBase : IDictBase
    {
        public tDictBase()
        {
        }

        public virtual void init(L.JsonData data)
        {
        }

        /// <summary>
        /// For example, "1;2;3" gives [1, 2, 3]. An empty string or a trailing separator produces
        /// an empty piece, and Int32.Parse throws FormatException on it.
        /// </summary>
        public List<int> parseIntList(string str, char split = ';')
        {
            var strs = str.Split(split);
            List<int> list = new List<int>();
            int count = strs.Length;
            for (int i = 0; i < count; ++i)
            {
                list.Add(Int32.Parse(strs[i]));
            }
            return list;
        }
    }
}
