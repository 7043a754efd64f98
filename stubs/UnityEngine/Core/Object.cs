// Stand-in for the Unity engine: UnityEngine.Object (fake-null for destroyed objects, Destroy, Instantiate, DontDestroyOnLoad).
using System;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        [NonSerialized] int m_InstanceID = Interlocked.Increment(ref s_nextId);
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public int GetInstanceID() { return m_InstanceID; }

        // Unity's native side: a destroyed object (or a component never attached) is "null".
        internal virtual bool IsLiveObject { get { return !m_Destroyed; } }

        static bool IsNull(Object o) { return (object)o == null || !o.IsLiveObject; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (other as Object);
        }
        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return IsLiveObject ? name + " (" + GetType().FullName + ")" : "null"; }

        internal Object CloneRaw()
        {
            var o = (Object)MemberwiseClone();
            o.m_InstanceID = Interlocked.Increment(ref s_nextId);
            o.m_Destroyed = false;
            return o;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new System.Collections.Generic.List<T>();
            foreach (var root in Host.Roots()) list.AddRange(root.GetComponentsInChildren<T>(false));
            return list.ToArray();
        }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!go) return;
            // Unity keeps the whole root of the object.
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.m_DontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
    }
}
