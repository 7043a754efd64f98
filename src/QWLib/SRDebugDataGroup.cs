/*
 * Collects key/value debug entries under one group name and hands them to SRDebugManager. Every
 * method except Clear returns early unless ClientInfo.enableSRDebug is set. The dictionary is
 * created on the first add. Only WriteDebug and AddDataFresh pass the entries to the manager.
 */
using System.Collections.Generic;

namespace QWLib
{    
    public class SRDebugDataGroup
    {
        public string GroupName;
        /// <summary>
        /// Null until the first add or a SetData call; Clear empties it but keeps the same
        /// instance.
        /// </summary>
        private Dictionary<string, object> _dataList;

        public SRDebugDataGroup(string groupName)
        {
            GroupName = groupName;
        }

        /// <summary>
        /// Stores or overwrites the value for key without publishing it; WriteDebug must run
        /// afterwards for the manager to receive it.
        /// </summary>
        public void AddData(string key, object data)
        {
            if (!Singleton<ClientInfo>.Instance.enableSRDebug)
                return;
            if (!_dataList.IsNullOrDestroyed())
                _dataList[key] = data;
            else
            {
                _dataList = new Dictionary<string,object>();
                _dataList[key] = data;
            }
        }

        public void AddDataFresh(string key, object data)
        {
            if (!Singleton<ClientInfo>.Instance.enableSRDebug)
                return;

            if (!_dataList.IsNullOrDestroyed())
            {
                _dataList[key] = data;
                WriteDebug();
            }
            else
            {
                _dataList = new Dictionary<string,object>();
                _dataList[key] = data;
                WriteDebug();
            }
        }
        /// <summary>
        /// Keeps the caller's dictionary itself, so later adds write into that same object.
        /// </summary>
        public void SetData(Dictionary<string, object> dataList)
        {
            if (!Singleton<ClientInfo>.Instance.enableSRDebug)
                return;
            _dataList = dataList;
        }

        public void Clear()
        {
            if (!GroupName.IsNullOrEmpty())
                ManagerBase<SRDebugManager, ISRDebugManager>.Instance.RemoveGroup(GroupName);

            if (!_dataList.IsNullOrDestroyed())
                _dataList.Clear();
        }

		public void WriteDebug()
		{
			if (!Singleton<ClientInfo>.Instance.enableSRDebug) {
				return;
			}

			if(!_dataList.IsNullOrDestroyed())
			{
				// RemoveGroup runs before the entries are added, so each write sends the full
				// current contents under GroupName.
				ManagerBase<SRDebugManager, ISRDebugManager>.Instance.RemoveGroup (this .GroupName);
				foreach(var data in _dataList)
					ManagerBase<SRDebugManager, ISRDebugManager>.Instance.AddSystemInfo(data.Key.ToString(), data.Value, this.GroupName);
			}
		}
    }
}
