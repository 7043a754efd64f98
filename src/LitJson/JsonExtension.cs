/*
 * Adds lenient read helpers for LitJson JsonData: turning text into JsonData, checking for a key,
 * fetching a child, and reading typed values that fall back to a default instead of throwing. The
 * typed getters all go through GetJsonData, which checks the key with Contains before indexing. A
 * separate enumerator wraps a generic key/value enumerator so it can be used as a non-generic
 * IDictionaryEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LitJson
{
    /// <summary>
    /// Each property reads the wrapped enumerator's current pair, so MoveNext must have returned
    /// true before Current, Entry, Key or Value is read.
    /// </summary>
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator, IEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;
        public object Current {
            get { return Entry; }
        }
        /// <summary>
        /// Builds a new DictionaryEntry on every read, so later reads are not affected if a caller
        /// changes one it received.
        /// </summary>
        public DictionaryEntry Entry {
            get {
                KeyValuePair<string,JsonData> curr = list_enumerator.Current;
                return new DictionaryEntry (curr.Key, curr.Value);
            }
        }
        public object Key {
            get { return list_enumerator.Current.Key; }
        }
        public object Value {
            get { return list_enumerator.Current.Value; }
        }
        /// <summary>
        /// Keeps the given enumerator and does not copy it, so MoveNext and Reset move that same
        /// enumerator.
        /// </summary>
        public OrderedDictionaryEnumerator(IEnumerator<KeyValuePair<string,JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }
        public bool MoveNext ()
        {
            return list_enumerator.MoveNext ();
        }
        public void Reset ()
        {
            list_enumerator.Reset ();
        }
    }

    public class JsonException : ApplicationException
    {
        public JsonException() : base() { }
        public JsonException(string message) : base(message) { }
        public JsonException(string message, System.Exception inner_exception) : base(message, inner_exception) { }
    }

    public static class JsonExtension
    {
        /// <summary>
        /// Gives null for empty input or text that fails to parse. A parse error is logged through
        /// Unity's console and not rethrown.
        /// </summary>
        public static JsonData ToJsonData(this string data)
        {
            JsonData jsonData = null;
            if (!data.IsNullOrEmpty())
            {
                try
                {
                    jsonData = JsonMapper.ToObject(data);
                }
                catch (Exception e)
                {
                    Debug.LogError("ToJsonData error:" + e.Message);
                }
            }

            return jsonData;
        }

        /// <summary>
        /// Gives false for a null object or a null or empty key. Otherwise it asks the object,
        /// through its non-generic IDictionary view, whether the key is present.
        /// </summary>
        public static bool Contains(this JsonData obj, string key)
        {
            bool contain = false;
            if (obj != null)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    contain = ((IDictionary)obj).Contains(key);
                }
            }

            return contain;
        }

        /// <summary>
        /// Gives null when the key is empty, the object is null, or the key is missing, so callers
        /// can test for null instead of catching an indexer exception.
        /// </summary>
        public static JsonData GetJsonData(this JsonData obj, string key)
        {
            JsonData jsonData = null;
            if (!string.IsNullOrEmpty(key))
            {
                if (obj!=null)
                {
                    if (obj.Contains(key))
                    {
                        jsonData = obj[key];
                    }
                }
            }
            
            return jsonData;
        }

        /// <summary>
        /// Missing keys and objects that fail the null-or-destroyed check give an empty string, not
        /// null.
        /// </summary>
        public static string GetString(this JsonData obj, string key)
        {
            string value = string.Empty;
            if (!obj.IsNullOrDestroyed())
            {
                var item = obj.GetJsonData(key);
                if (item != null)
                {
                    value = item.ToString();
                }
            }

            return value;
        }

        /// <summary>
        /// Reads a native int directly. Any other value goes through its text form: "42" gives 42,
        /// but "3.5" or "abc" fail TryParse, which sets the result to 0.
        /// </summary>
        public static int GetInt(this JsonData obj, string key)
        {
            int value = 0;
            if (!obj.IsNullOrDestroyed())
            {
                var item = obj.GetJsonData(key);
                if (item != null)
                {
                    if (item.IsInt)
                    {
                        value = (int)item;
                    }
                    else
                    {
                        int.TryParse(item.ToString(),out value);
                    }
                }
            }
            else
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// Same flow as GetInt, except the JSON int is read as a long and then converted to uint.
        /// </summary>
        public static uint GetUInt(this JsonData obj, string key)
        {
            uint value = 0;
            if (!obj.IsNullOrDestroyed())
            {
                var item = obj.GetJsonData(key);
                if (item != null)
                {
                    if (item.IsInt)
                    {
                        value = (uint)(long)item;
                    }
                    else
                    {
                        uint.TryParse(item.ToString(), out value);
                    }
                }
            }
            else
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// Only values flagged as long are cast directly. An int-typed value goes through its text,
        /// so 7 still gives 7.
        /// </summary>
        public static long GetLong(this JsonData obj, string key)
        {
            long value = 0;
            if (!obj.IsNullOrDestroyed())
            {
                var item = obj.GetJsonData(key);
                if (item != null)
                {
                    if (item.IsLong)
                    {
                        value = (long)item;
                    }
                    else
                    {
                        long.TryParse(item.ToString(), out value);
                    }
                }
            }
            else
            {
                return 0;
            }

            return value;
        }

        /// <summary>
        /// Only a true JSON boolean counts. A string such as "true" or a number gives false.
        /// </summary>
        public static bool GetBool(this JsonData obj, string key)
        {
            bool value = false;
            if (!obj.IsNullOrDestroyed())
            {
                var item = obj.GetJsonData(key);
                if (item != null)
                {
                    if (item.IsBoolean)
                    {
                        value = (bool)item;
                    }
                }
            }

            return value;
        }
    }
}
