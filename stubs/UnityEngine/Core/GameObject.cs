// Stand-in for the Unity engine: GameObject (components, active flags, Find, messages by name, placeholders for missing art).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [ThreadStatic] internal static GameObject s_Constructing;

        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;        // a loaded prefab: never awake, not in the scene
        [NonSerialized] internal bool m_DontDestroy;    // kept across scene loads (roots only)
        [NonSerialized] internal bool m_Placeholder;
        [NonSerialized] internal List<Type> m_Absent;   // what the prefab says this placeholder lacks (the code adds it)
        [NonSerialized] internal bool m_Dying;          // OnDisable/OnDestroy running
        [NonSerialized] int m_Layer;
        [NonSerialized] string m_Tag = "Untagged";
        public GameObject(string name) : this(name, false, typeof(Transform)) { }
        internal GameObject(string name, bool asset, Type transformType)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = (Transform)Attach(transformType);
            if (!asset) Host.Register(this);
        }

        /// <summary>True for art/scene placeholders: Find makes missing children, GetComponent adds missing concrete components.</summary>
        public bool IsPlaceholder { get { return m_Placeholder; } internal set { m_Placeholder = value; } }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept; Unity accepts only layers 0 to 31 and reports an error for others.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }
        /// <summary>
        /// Any string is taken and null becomes "Untagged"; Unity throws for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        /// <summary>
        /// A plain string comparison: a tag that is not defined just gives false, where Unity
        /// reports an error.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset) return false;
                for (var t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Host.Refresh(this);
        }

        // ---- components ----
        internal Component Attach(Type type)
        {
            var saved = s_Constructing;
            s_Constructing = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            finally { s_Constructing = saved; }
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && !m_IsAsset) Host.RegisterBehaviour(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed || componentType == null) return null;
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform)) ToRectTransform();
                return m_Transform;
            }
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent: cannot add " + componentType.FullName);
                return null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponentNoAdd(need) == null) AddComponent(need);
            if (NeedsRectTransform(componentType)) ToRectTransform();
            var c = Attach(componentType);
            Cloner.InitSerialized(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Host.Awaken(mb);
            return c;
        }

        static bool NeedsRectTransform(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.FullName == "UnityEngine.EventSystems.UIBehaviour" || t.FullName == "UnityEngine.Canvas") return true;
            return false;
        }

        internal void ToRectTransform()
        {
            var old = m_Transform;
            if (old is RectTransform) return;
            var rt = (RectTransform)Attach(typeof(RectTransform));
            m_Components.Remove(rt);
            m_Components[m_Components.IndexOf(old)] = rt;
            rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var ch in rt.m_Children) ch.m_Parent = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        internal Component GetComponentNoAdd(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        internal Component AddIfPlaceholder(Type type)
        {
            if (!m_Placeholder || m_Destroyed || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters
                || !typeof(Component).IsAssignableFrom(type) || (m_Absent != null && m_Absent.Contains(type))) return null;
            return AddComponent(type);
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        /// <summary>
        /// Unlike Unity, which returns null when nothing matches, a placeholder object gets the
        /// missing concrete component added and returned, unless m_Absent lists that type.
        /// </summary>
        public Component GetComponent(Type type) { return GetComponentNoAdd(type) ?? AddIfPlaceholder(type); }
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components) if (c is T t) results.Add(t);
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found, true);
            // With no match, a placeholder gets the component added to itself and returned; Unity
            // would return null.
            return found.Count > 0 ? found[0] : AddIfPlaceholder(type);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            var found = new List<Component>();
            Collect(typeof(T), includeInactive, found, false);
            results.Clear();
            foreach (var c in found) results.Add((T)(object)c);
        }
        // depth first, self first; inactive objects (and what is below them) skipped unless asked for
        bool Collect(Type type, bool includeInactive, List<Component> found, bool firstOnly)
        {
            if (!includeInactive && !m_ActiveSelf) return false;
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c)) { found.Add(c); if (firstOnly) return true; }
            foreach (var ch in m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.Collect(type, includeInactive, found, firstOnly) && firstOnly) return true;
            return false;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            // Inactive objects on the way up are searched too; Unity's GetComponentInParent
            // without includeInactive skips them.
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                var c = t.m_GameObject.GetComponentNoAdd(type);
                if (c != null) return c;
            }
            // Placeholders again get the missing component added to this object rather than null
            // as in Unity.
            return AddIfPlaceholder(type);
        }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Host.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----
        /// <summary>An active object by name, or by path from a root ("Root/A/B").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var root in Host.Roots())
            {
                if (!root.activeInHierarchy) continue;
                if (slash >= 0 || name.StartsWith("/"))
                {
                    if (root.name != first) continue;
                    if (slash < 0) return root;
                    var t = root.m_Transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else
                {
                    foreach (var go in Host.Subtree(root))
                        if (go.name == name && go.activeInHierarchy) return go;
                }
            }
            return null;
        }
    }
}
