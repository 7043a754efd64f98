// Stand-in for the Unity engine: Instantiate (copy of a hierarchy and its components) and the serializer's habit of
// creating serialized lists, arrays and [Serializable] objects empty instead of null. Copies are made with their
// constructors, then fields are copied; components that implement ICloneAware (Misc) get OnCloned() afterwards.
#pragma warning disable SYSLIB0050 // [Serializable]/[NonSerialized] are exactly the marks Unity's serializer reads
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Serialized values nested deeper than this are shared by reference in copies and not
        /// filled in by InitSerialized, while Unity's serializer goes down to a depth of 10.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = original.CloneRaw();
                copy.name = original.name + "(Clone)";
                (copy as ICloneAware)?.OnCloned();
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var p in pairs)
            {
                if (p.Key is Behaviour b) ((Behaviour)p.Value).m_Enabled = b.m_Enabled;
                InitSerialized(p.Value);
                CopyFields(p.Key, p.Value, map);
                (p.Value as ICloneAware)?.OnCloned();
            }
            var t = root.m_Transform;
            if (parent != null) t.SetParent(parent, worldStays);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            // built as an asset (so nothing woke up half-copied); now it joins the scene, unless it went under an asset
            if (parent != null && parent.m_GameObject.m_IsAsset) return original is GameObject ? root : (Object)map[original];
            foreach (var go in Host.Subtree(root))
            {
                go.m_IsAsset = false;
                Host.Register(go);
                foreach (var c in go.m_Components) if (c is MonoBehaviour mb) Host.RegisterBehaviour(mb);
            }
            Host.Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, true, src.m_Transform.GetType())
            {
                m_ActiveSelf = src.m_ActiveSelf, layer = src.layer, tag = src.tag, IsPlaceholder = src.m_Placeholder, m_Absent = src.m_Absent
            };
            map[src] = dst;
            foreach (var c in src.m_Components)
            {
                var d = c is Transform ? dst.m_Transform : dst.Attach(c.GetType());
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (var child in src.m_Transform.m_Children)
            {
                var cc = CloneTree(child.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        // Project classes: the fields Unity serializes. Engine (stand-in) classes: their plain state (values, strings,
        // object references); their collections and events stay as their constructor made them.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == Engine;
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    Type ft = f.FieldType;
                    if (engine)
                    {
                        bool plainArray = ft.IsArray && (ft.GetElementType().IsValueType || ft.GetElementType() == typeof(string));
                        if (!(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || plainArray)) continue;
                    }
                    else if (!IsSerialized(f) || IsUnityEvent(ft)) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map, 0));
                }
            }
        }

        static object Map(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
            }
            Type t = v.GetType();
            if (t.IsValueType || depth > MaxDepth) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) list.Add(Map(e, map, depth + 1));
                return list;
            }
            if (IsSerializableClass(t))
            {
                var copy = New(t);
                if (copy == null) return v;
                for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(Fields))
                        if (IsSerialized(f)) f.SetValue(copy, Map(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }

        /// <summary>At AddComponent: null serialized fields of list, array, event or [Serializable] class type become empty objects.</summary>
        internal static void InitSerialized(object obj) { InitSerialized(obj, 0); }

        static void InitSerialized(object obj, int depth)
        {
            if (depth > MaxDepth) return;
            for (var t = obj.GetType(); t != null && t != typeof(object) && t.Assembly != Engine; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.GetValue(obj) != null) continue;
                    Type ft = f.FieldType;
                    object value = null;
                    if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (IsUnityEvent(ft) || IsSerializableClass(ft))
                    {
                        value = New(ft);
                        if (value != null && !IsUnityEvent(ft)) InitSerialized(value, depth + 1);
                    }
                    if (value != null) f.SetValue(obj, value);
                }
            }
        }

        static object New(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.ContainsGenericParameters) return null;
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
            catch (TargetInvocationException) { return null; }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Assembly == Engine) return true;
            // Arrays of arrays and lists of lists pass these checks (int[][] and List<List<int>>
            // count as serialized), though Unity's serializer skips such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            return IsUnityEvent(t) || IsSerializableClass(t) || (t.IsValueType && !t.IsGenericType && t.IsSerializable && t.Assembly != typeof(object).Assembly);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System") && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType) if (t.FullName == "UnityEngine.Events.UnityEventBase") return true;
            return false;
        }
    }
}
