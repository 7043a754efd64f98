// Stand-in for the Unity engine: assets (TextAsset, Sprite, Texture2D, AudioClip, AssetBundle, Hash128) and Resources.Load
// from Assets/Resources under Host.DataPath. Art is not shipped: a missing sprite, sound, texture or prefab is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
        public string text
        {
            get
            {
                using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd();
            }
        }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    /// <summary>Keeps the encoded image it was loaded from; nothing is decoded or drawn.</summary>
    public sealed class Texture2D : Texture
    {
        byte[] m_Data;
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        /// <summary>Takes PNG or JPEG bytes; width and height come from the image header.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                m_Width = BigEndian(data, 16); m_Height = BigEndian(data, 20);
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        m_Height = (data[i + 5] << 8) | data[i + 6];
                        m_Width = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + len;
                }
            }
            else return false;
            m_Data = data;
            return true;
        }
        static int BigEndian(byte[] d, int i) { return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3]; }

        /// <summary>
        /// Hands back the bytes LoadImage was given, so a texture loaded from JPEG gives JPEG bytes
        /// from EncodeToPNG and a texture never loaded gives an empty array; Unity encodes the
        /// texture's pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return m_Data ?? new byte[0]; }
        public byte[] EncodeToJPG() { return m_Data ?? new byte[0]; }
    }

    public sealed class Sprite : Object
    {
        Rect m_Rect;
        Vector2 m_Pivot;
        Sprite() { }
        public Rect rect { get { return m_Rect; } }
        /// <summary>In pixels, as Unity gives it.</summary>
        public Vector2 pivot { get { return m_Pivot; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        /// <summary>
        /// pixelsPerUnit is ignored here, where Unity uses it to size the sprite in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite
            {
                m_Rect = rect,
                m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture != null ? texture.name : ""
            };
        }
        internal static Sprite Placeholder(string name)
        {
            var t = new Texture2D(4, 4) { name = name };
            var s = Create(t, new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }
        /// <summary>
        /// Always 0 here, even for a clip loaded from a sound file, since nothing is decoded; Unity
        /// gives the clip's duration in seconds.
        /// </summary>
        public float length { get; private set; }
        internal static AudioClip Placeholder(string name) { return new AudioClip { name = name }; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static readonly string[] s_Images = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
        static readonly string[] s_Sounds = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        static string Root { get { return Path.Combine(Host.DataPath, "Resources"); } }
        internal static void ClearCache() { s_Cache.Clear(); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            if (typeof(Component).IsAssignableFrom(type))
            {
                // the prefab's root carries the component: one prefab asset per path
                var go = Load(path, typeof(GameObject)) as GameObject;
                return go ? go.GetComponent(type) : null;
            }
            string key = path + "|" + type.FullName;
            if (s_Cache.TryGetValue(key, out var cached) && cached) return cached;
            var asset = LoadFresh(path, type);
            if (asset) s_Cache[key] = asset;
            return asset;
        }

        static Object LoadFresh(string path, Type type)
        {
            string file = FindFile(path, type);
            string name = Path.GetFileName(path);
            if (file != null)
            {
                var asset = FromFile(file, type);
                if (asset != null && type.IsInstanceOfType(asset)) return asset;
            }
            // art that isn't here: a blank placeholder of the asked type; data (TextAsset) is shipped, so missing is null
            if (type == typeof(Sprite)) return Sprite.Placeholder(name);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(4, 4) { name = name };
            if (type == typeof(AudioClip)) return AudioClip.Placeholder(name);
            if (type == typeof(GameObject)) return Prefab(name, new string[0]);
            return null;
        }

        static string FindFile(string path, Type type)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir) || stem.Length == 0) return null;
            var files = new List<string>();
            if (File.Exists(full)) files.Add(full);
            foreach (var f in Directory.GetFiles(dir, stem + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")) files.Add(f);
            foreach (var f in files) if (Matches(f, type)) return f;
            return null;
        }

        static bool Matches(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            bool prefab = ext == ".prefab", image = Array.IndexOf(s_Images, ext) >= 0, sound = Array.IndexOf(s_Sounds, ext) >= 0;
            if (type == typeof(Object)) return true;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return prefab;
            if (type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type)) return image;
            if (type == typeof(AudioClip)) return sound;
            if (type == typeof(TextAsset)) return !prefab;
            return false;
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
            if (ext == ".prefab") return Prefab(name, File.ReadAllLines(file));
            if (Array.IndexOf(s_Images, ext) >= 0 && type != typeof(TextAsset))
            {
                var t = new Texture2D(4, 4) { name = name };
                // LoadImage reads only PNG and JPEG headers, so a .tga or .psd file yields a 4×4
                // texture with no data, where Unity imports these at their own size.
                t.LoadImage(File.ReadAllBytes(file));
                if (typeof(Texture).IsAssignableFrom(type)) return t;
                var s = Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f));
                s.name = name;
                return s;
            }
            if (Array.IndexOf(s_Sounds, ext) >= 0 && type != typeof(TextAsset)) return AudioClip.Placeholder(name);
            return new TextAsset(File.ReadAllBytes(file), name);
        }

        /// <summary>A prefab asset: a placeholder GameObject (not in the scene, never awake) carrying the named components.</summary>
        static GameObject Prefab(string name, string[] classNames)
        {
            var go = new GameObject(name, true, typeof(RectTransform)) { IsPlaceholder = true };
            foreach (var line in classNames)
            {
                // "Class" puts a component on the root; "child/path Class" on that child; "child/path -Class" says the
                // child has none (the code adds it), so the placeholder rule doesn't make one; "[child/path ]what = value"
                // sets what the prefab holds (see Set).
                string cls = line.Trim();
                if (cls.Length == 0 || cls.StartsWith("#")) continue;
                int eq = cls.IndexOf(" = ");
                if (eq > 0) { Set(go, cls.Substring(0, eq).Trim(), cls.Substring(eq + 3).Trim()); continue; }
                int space = cls.LastIndexOf(' ');
                var target = space < 0 ? go : go.transform.Find(cls.Substring(0, space).Trim()).gameObject;
                cls = cls.Substring(space + 1);
                bool absent = cls.StartsWith("-");
                var t = FindType(cls.TrimStart('-'));
                if (t == null) Debug.LogWarning("Prefab " + name + ": no class " + cls);
                else if (absent) (target.m_Absent = target.m_Absent ?? new List<Type>()).Add(t);
                else target.AddComponent(t);
            }
            return go;
        }

        /// <summary>
        /// "tag", "layer" (by name) or "active" of the object at path, or "Class.member" of its component: a number, text
        /// or true/false; a sprite's name; for an object or component, the path of another object of the prefab.
        /// "Animator.event" adds an animation event to its Animator: "when seconds Method" (see Animator).
        /// </summary>
        static void Set(GameObject root, string what, string value)
        {
            int space = what.LastIndexOf(' ');
            var go = space < 0 ? root : root.transform.Find(what.Substring(0, space)).gameObject;
            what = what.Substring(space + 1);
            if (what == "tag") { go.tag = value; return; }
            if (what == "layer") { go.layer = LayerMask.NameToLayer(value); return; }
            if (what == "active") { go.m_ActiveSelf = bool.Parse(value); return; }
            if (what == "Animator.event")
            {
                var animator = go.GetComponent<Animator>();
                Array.Resize(ref animator.m_Events, animator.m_Events.Length + 1);
                animator.m_Events[animator.m_Events.Length - 1] = value;
                return;
            }
            int dot = what.LastIndexOf('.');
            object target = go.GetComponent(FindType(what.Substring(0, dot)));
            string member = what.Substring(dot + 1);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(member, all);
                var p = f == null ? t.GetProperty(member, all) : null;
                if (f == null && p == null) continue;
                Type type = f != null ? f.FieldType : p.PropertyType;
                object v;
                if (type == typeof(Sprite)) v = Sprite.Placeholder(value);
                else if (type == typeof(GameObject)) v = root.transform.Find(value).gameObject;
                else if (typeof(Component).IsAssignableFrom(type)) v = root.transform.Find(value).GetComponent(type);
                else if (type.IsEnum) v = Enum.Parse(type, value);
                else v = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
                return;
            }
            Debug.LogWarning("Prefab " + root.name + ": no member " + what);
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var found)) return found;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                    if (t != null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            return s_Types[name] = found;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        /// <summary>Everything in the folder Resources/path (and below); or the one asset at path; or nothing.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            var list = new List<Object>();
            string dir = Path.Combine(Root, (path ?? "").Replace('\\', '/'));
            if (Directory.Exists(dir))
            {
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    if (f.EndsWith(".meta")) continue;
                    string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                    rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    var a = FindFile(rel, type) == f ? Load(rel, type) : null;
                    if (a) list.Add(a);
                }
            }
            else if (FindFile(path ?? "", type) != null)
            {
                var a = Load(path, type);
                if (a) list.Add(a);
            }
            return list.ToArray();
        }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        readonly uint m_u32_0, m_u32_1, m_u32_2, m_u32_3;

        public override string ToString()
        {
            var sb = new StringBuilder(32);
            foreach (var v in new[] { m_u32_0, m_u32_1, m_u32_2, m_u32_3 })
                for (int j = 0; j < 4; j++) sb.Append(((v >> (8 * j)) & 0xFF).ToString("x2"));
            return sb.ToString();
        }
        public bool Equals(Hash128 o) { return m_u32_0 == o.m_u32_0 && m_u32_1 == o.m_u32_1 && m_u32_2 == o.m_u32_2 && m_u32_3 == o.m_u32_3; }
        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }
        public override int GetHashCode() { return (int)(m_u32_0 ^ (m_u32_1 * 31) ^ (m_u32_2 * 961) ^ (m_u32_3 * 29791)); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }

    /// <summary>
    /// Unity's bundle format is not read: a bundle file that exists loads as a bundle of placeholders named after the file
    /// (one asset, one scene path); "AssetBundleManifest" loads as an empty manifest.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        string m_AssetName;
        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            return Make(Path.GetFileNameWithoutExtension(path));
        }
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // Any non-empty bytes make a bundle named "bundle" here, where Unity reads the bundle
            // format and gives null for data that is not a bundle.
            return binary == null || binary.Length == 0 ? null : Make("bundle");
        }
        static AssetBundle Make(string name) { return new AssetBundle { name = name, m_AssetName = name.ToLowerInvariant() }; }

        public string[] GetAllAssetNames() { return new[] { m_AssetName }; }
        public string[] GetAllScenePaths() { return new[] { "Assets/Scenes/" + name + ".unity" }; }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        /// <summary>
        /// Any name gives a placeholder here, whether or not the bundle holds it, where Unity gives
        /// null for a name the bundle does not hold.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            if (name == "AssetBundleManifest") return new AssetBundleManifest { name = name };
            string n = Path.GetFileNameWithoutExtension(name ?? "");
            if (type == typeof(Sprite)) return Sprite.Placeholder(n);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(4, 4) { name = n };
            if (type == typeof(AudioClip)) return AudioClip.Placeholder(n);
            if (type == typeof(TextAsset) || type == typeof(AssetBundleManifest)) return null;
            var go = new GameObject(n, true, typeof(RectTransform)) { IsPlaceholder = true };
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
        }
        /// <summary>
        /// Empty here even though GetAllAssetNames lists one name, where Unity returns every asset
        /// in the bundle.
        /// </summary>
        public Object[] LoadAllAssets() { return new Object[0]; }
        /// <summary>
        /// The argument is ignored, so assets already loaded from the bundle stay, where Unity
        /// destroys them when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }

    public sealed class AssetBundleManifest : Object
    {
        internal AssetBundleManifest() { }
        /// <summary>
        /// This manifest lists nothing, so it names no bundle and no dependency, where Unity's
        /// manifest lists the bundles built with it.
        /// </summary>
        public string[] GetAllAssetBundles() { return new string[0]; }
        public Hash128 GetAssetBundleHash(string assetBundleName) { return default(Hash128); }
        public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
    }
}
