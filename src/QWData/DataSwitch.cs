/*
 * Keeps a table of numeric switch values keyed by uint and answers on/off queries, where only the
 * value 1 counts as on. Keys that are members of the SwitchDefine enum are also saved through
 * SettingTool under "SwitchDefine_<key>". When a key is absent from memory, SwitchFlagInt reads
 * that saved value before it falls back to the caller's default. Init must run before add or
 * ClearAllCache, since both read the enum list it builds.
 */
using System;
using System.Collections.Generic;
using QWLib;
using static QWLib.Utility;

namespace QWData
{
    public class DataSwitch : DataModule<DataSwitch>
    {
        /// <summary>
        /// In-memory values set by add; Clear empties only this table and leaves the saved entries
        /// in place.
        /// </summary>
        private Dictionary<uint, uint> _dataList = new Dictionary<uint, uint>();

        private List<int> _switchDefineArr;

        /// <summary>
        /// Builds the list of SwitchDefine values on the first call and returns the same list on
        /// later calls.
        /// </summary>
        private List<int> GetAllSwitchDefine()
        {
            if (_switchDefineArr.IsNullOrDestroyed())
            {
                _switchDefineArr = new List<int>();
                Array arr = Enum.GetValues(typeof(SwitchDefine));
                foreach (var item in arr)
                {
                    _switchDefineArr.Add((int)item);
                }
            }
            return _switchDefineArr;
        }

        public override void Init()
        {
            base.Init();
            GetAllSwitchDefine();
        }

        public int count()
        {
            return _dataList.Count;
        }

        public void ClearAllCache()
        {
            foreach (var item in _switchDefineArr)
            {
                QWLib.Utility.SettingTool.DeleteKey(GetCacheKey(item));
            }
        }

        public void add(uint key, uint value)
        {
            _dataList[key] = value;
            // Removes any earlier saved copy first, so a key outside SwitchDefine never keeps a
            // stale saved value.
            QWLib.Utility.SettingTool.DeleteKey(GetCacheKey((int)key));
            // SwitchDefine里面的需要缓存
            if (_switchDefineArr.Contains((int)key))
            {
                QWLib.Utility.SettingTool.Save(GetCacheKey((int)key), value);
            }
        }

        public bool containKeyInt(uint key)
        {
            return _dataList.ContainsKey(key);
        }

        public uint getValue(SwitchDefine key)
        {
            return getValueInt(Convert.ToUInt32(key));
        }

        /// <summary>
        /// Returns 0 both for a missing key and for a stored 0; use containKeyInt to tell them
        /// apart.
        /// </summary>
        public uint getValueInt(uint key)
        {
            if (_dataList.ContainsKey(key))
            {
                return _dataList[key];
            }
            else
            {
                return 0;
            }
        }

        public bool SwitchFlag(SwitchDefine key, bool defaultValue = false)
        {
            return SwitchFlagInt(Convert.ToUInt32(key), defaultValue);
        }

        /// <summary>
        /// Example: after add(3, 1) where 3 is a SwitchDefine value, and then Clear, the key is
        /// gone from memory, so the saved 1 is read and the result is true; a key that was never
        /// added returns defaultValue.
        /// </summary>
        public bool SwitchFlagInt(uint key, bool defaultValue = false)
        {
            if (containKeyInt(key))
            {
                var v = getValueInt(key);
                return v == 1;
            }
            // 没有配置用默认值
            else
            {
                return QWLib.Utility.SettingTool.ReadInt(GetCacheKey((int)key), Convert.ToInt32(defaultValue)) == 1;
            }
        }

        public override void Clear()
        {
            _dataList.Clear();
        }

        public void WriteDebug()
        {
            var group = "DataSwitch";
            SRDebugManager.Instance.RemoveGroup(group);
            foreach (var item in _dataList)
            {
                SRDebugManager.Instance.AddSystemInfo(item.Key.ToString(), item.Value, group);
            }
        }

        private string GetCacheKey(int key)
        {
            return $"SwitchDefine_{key}";
        }
    }
}
