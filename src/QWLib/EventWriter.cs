/*
 * Defines the string names of tracked events and a small key/value bag that gathers an event's
 * fields and serializes them to JSON through MiniJSON.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static QWLib.Utility;
using QWPacket;


namespace QWLib
{
    /// <summary>
    /// Each constant's value is the string actually used; for the Alnonix constants that string
    /// differs from the constant's name.
    /// </summary>
    public class EventWriterName
    {
        public const string Register = "Register";
        public const string Login = "Login";
        public const string Logout = "Logout";
        public const string AlnonixStart = "PayStart";
        public const string AlnonixSucced = "PaySucced";
        public const string AlnonixFailed = "PayFailed";
        public const string AlnonixCancel = "PayCancel";
        public const string BindSucced = "BindSucced";
    }


    public class EventData
    {
        private Dictionary<string, object> _data = new Dictionary<string, object>();
        public Dictionary<string, object> data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _data; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void clear()
        {
            _data.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addData(string key, object data)
        {
            // Dictionary.Add throws on a duplicate key, so each key can be added only once until
            // clear is called.
            _data.Add(key, data);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string toJson()
        {
            return MiniJSON.Json.Serialize(_data);
        }
    }
}
