/*
 * Holds customer-service data built from server strings. InitServiceInfo splits a
 * semicolon-separated text into name/content cells, and InitServiceTime stores an opening-time
 * string. GetServiceInfoList hands the cells out as an array. Clear resets both along with the
 * base module.
 */
using UnityEngine;
using QWLib;
using System.Collections.Generic;

namespace QWData
{
    public class DataService :DataModule<DataService>
    {
        private List<ServiceInfoCell> _serviceInfoList = new List<ServiceInfoCell>();

        public string openTime;

        public void InitServiceInfo(string data)
        {
            // The list is emptied before parsing, so an empty or null input leaves no entries.
            _serviceInfoList.Clear();

            if (!Extension.IsNullOrEmpty(data))
            {
                var array = data.Split(';');

                ServiceInfoCell cell;
                string serviceInfoStr;
                string[] oneServerList;

                for (int i = 0; i < array.Length; i++)
                {
                    serviceInfoStr = array[i];
                    cell = new ServiceInfoCell();
                    // For "QQ:12345", IndexOf gives 2, so name is "QQ:" with the colon kept and
                    // content is "12345". With no colon, IndexOf is -1, so name is empty and
                    // content is the whole entry. A trailing ";" adds a cell with both fields
                    // empty.
                    cell.name = serviceInfoStr.Substring(0, serviceInfoStr.IndexOf(':') + 1);
                    cell.content = serviceInfoStr.Substring(serviceInfoStr.IndexOf(':') + 1);

                    _serviceInfoList.Add(cell);
                }

            }
        }

        public void InitServiceTime(string data)
        {
            // A null or empty value keeps the previous openTime instead of clearing it.
            if (Extension.IsNullOrEmpty(data))
                return;

            openTime = data;
        }

        public ServiceInfoCell[] GetServiceInfoList()
        {
            return _serviceInfoList.ToArray();
        }

        public override void Clear()
        {
            base.Clear();
            _serviceInfoList.Clear();
            openTime = string.Empty;
        }
    }
}
