/*
 * Plain data holders for drift-bottle responses: record lists, a confirmation entry, and the
 * outcome of opening a bottle. They hold no logic. Packet receivers fill them and hand them to the
 * manager, which passes them on to listeners through events.
 */
using System.Collections.Generic;
using UnityEngine;
using QWLib;

namespace QWData
{
    /// <summary>
    /// Response to a record query: type holds the record category, and recordList holds the
    /// entries. The list stays null until it is assigned.
    /// </summary>
    public class RecordDataModel
    {
        private uint _type;
        private List<RecordItemData> _recordList;

        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        public List<RecordItemData> recordList
        {
            get { return _recordList; }
            set { _recordList = value; }
        }
    }

    /// <summary>
    /// One entry of a record list, with public fields only. Numeric fields default to zero and
    /// strings to null when the sender leaves them unset.
    /// </summary>
    public class RecordItemData
    {
        public uint type;
        public uint uin;
        public string nick;
        public long time;
        public string id;
        public string pwd;
        public uint status;
        public int curChangePwdCount;
        public uint itemType;
        public uint itemId;
        public long itemNum;
    }

    public class ConfirmDataModel
    {
        private string _Id;
        private string _Value;
        private uint _TropedoNum;
        private string _Pwd;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public uint TropedoNum
        {
            get { return _TropedoNum; }
            set { _TropedoNum = value; }
        }

        public string Pwd
        {
            get { return _Pwd; }
            set { _Pwd = value; }
        }
    }

    /// <summary>
    /// Result of an open attempt. When the response carries no bottle items, type, id and num stay
    /// at zero, so read result before trusting them.
    /// </summary>
    public class DriftBottleOpenModel
    {
        private int _result;
        private int _leftErrCount;
        private uint _type;
        private uint _id;
        private long _num;

        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        public int leftErrCount
        {
            get { return _leftErrCount; }
            set { _leftErrCount = value; }
        }

        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }

        public long num
        {
            get { return _num; }
            set { _num = value; }
        }
    }
}
