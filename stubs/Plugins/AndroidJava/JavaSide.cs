// Stand-in for the app's Java side, the host part of an Android player: the Java classes and
// methods the game reaches through AndroidJavaClass / AndroidJavaObject, answered from a small
// settings file, with replies sent back the way Unity's UnitySendMessage does (SendMessage on the
// GameObject of that name, on a later frame). Settings: AndroidJava/android.json (built in),
// overridden key by key by <Host.DataPath>/android_host.json when that file exists.
// Sign-in hands back a local user; pay answers "not paid"; a picture shared to WeChat is kept in
// <persistentDataPath>/WeChat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace HostBridge
{
    /// <summary>The host's settings and the queue of replies into C#.</summary>
    public static class AndroidHost
    {
        const string OverrideFile = "android_host.json";

        static Dictionary<string, string> _values;      // "key" or "Section.key" -> raw JSON value
        static readonly Queue<Action> _pending = new Queue<Action>();
        static AndroidHostComponent _driver;
        static bool _hadDriver;

        /// <summary>A setting's text ("Section.key" for a key inside a section); empty when absent.</summary>
        public static string Get(string key)
        {
            string raw;
            if (!Values.TryGetValue(key, out raw))
                return string.Empty;
            return raw.StartsWith("\"") ? JsonSerializer.Deserialize<string>(raw) : raw;
        }

        /// <summary>Changes a setting until the next Reload (tests: for example "pay_result").</summary>
        public static void Set(string key, string value)
        {
            Values[key] = JsonSerializer.Serialize(value ?? string.Empty);
        }

        /// <summary>A section of the settings as a JSON object.</summary>
        public static string SectionJson(string section)
        {
            var sb = new StringBuilder("{");
            string prefix = section + ".";
            foreach (var kv in Values)
            {
                if (!kv.Key.StartsWith(prefix, StringComparison.Ordinal))
                    continue;
                if (sb.Length > 1)
                    sb.Append(',');
                sb.Append(JsonSerializer.Serialize(kv.Key.Substring(prefix.Length))).Append(':').Append(kv.Value);
            }
            return sb.Append('}').ToString();
        }

        /// <summary>The keys of a section, in file order.</summary>
        public static List<string> SectionKeys(string section)
        {
            var keys = new List<string>();
            string prefix = section + ".";
            foreach (var key in Values.Keys)
            {
                if (key.StartsWith(prefix, StringComparison.Ordinal))
                    keys.Add(key.Substring(prefix.Length));
            }
            return keys;
        }

        /// <summary>Reads the settings again, dropping changes made with Set.</summary>
        public static void Reload()
        {
            var values = new Dictionary<string, string>();
            using (var s = typeof(AndroidHost).Assembly.GetManifestResourceStream("android.json"))
            using (var r = new StreamReader(s))
                Merge(values, r.ReadToEnd());
            string path = Path.Combine(Host.DataPath ?? string.Empty, OverrideFile);
            if (File.Exists(path))
                Merge(values, File.ReadAllText(path));
            _values = values;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                    Reload();
                return _values;
            }
        }

        static void Merge(Dictionary<string, string> values, string json)
        {
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                foreach (var p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.Object)
                    {
                        foreach (var q in p.Value.EnumerateObject())
                            values[p.Name + "." + q.Name] = q.Value.GetRawText();
                    }
                    else
                    {
                        values[p.Name] = p.Value.GetRawText();
                    }
                }
            }
        }

        /// <summary>UnitySendMessage: calls the method on the named GameObject on the next frame.</summary>
        public static void SendMessage(string objectName, string methodName, string message)
        {
            Post(() =>
            {
                var go = GameObject.Find(objectName);
                if (go == null)
                {
                    Debug.LogWarning(string.Format("UnitySendMessage: GameObject '{0}' not found ({1})", objectName, methodName));
                    return;
                }
                go.SendMessage(methodName, message);
            });
        }

        /// <summary>Runs an action on the main loop at the next frame, as replies from Java arrive.</summary>
        public static void Post(Action action)
        {
            if (_driver == null)
            {
                // The driver is gone only when the world was torn down: replies meant for it are dropped.
                if (_hadDriver)
                    _pending.Clear();
                var go = new GameObject("[AndroidJavaHost]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<AndroidHostComponent>();
                _hadDriver = true;
            }
            _pending.Enqueue(action);
        }

        internal static void Flush()
        {
            int n = _pending.Count;
            for (int i = 0; i < n && _pending.Count > 0; i++)
            {
                var action = _pending.Dequeue();
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                }
            }
        }
    }

    /// <summary>The hidden component that delivers the replies.</summary>
    public class AndroidHostComponent : MonoBehaviour
    {
        void Update()
        {
            AndroidHost.Flush();
        }
    }
}

namespace UnityEngine
{
    using HostBridge;

    /// <summary>The Java classes and methods, by name.</summary>
    internal static class JavaSide
    {
        const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        const string Activity = "com.unity3d.player.UnityPlayerActivity";
        const string WeChatSdk = "com.qualero.wechat.wechatsdk.WeChatSDK";
        const string ThirdLogApi = "com.qwbase.log.ThirdLogApi";

        static string _clipboard = string.Empty;

        internal static bool HasClass(string className)
        {
            return className == UnityPlayer || className == Activity || className == WeChatSdk || className == ThirdLogApi;
        }

        internal static object GetStatic(AndroidJavaObject obj, string field)
        {
            if (obj.className == UnityPlayer && field == "currentActivity")
                return new AndroidJavaObject(Activity);
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + obj.className + "." + field);
        }

        internal static object Invoke(AndroidJavaObject obj, string method, bool isStatic, object[] args)
        {
            string key = obj.className + (isStatic ? "::" : "#") + method;
            switch (key)
            {
                case WeChatSdk + "::GetInstance":
                    return new AndroidJavaObject(WeChatSdk);
                case ThirdLogApi + "::GetInstance":
                    return new AndroidJavaObject(ThirdLogApi);

                // The activity.
                case Activity + "#GetClientParam":
                    return AndroidHost.SectionJson("ClientParam");
                case Activity + "#GetClientDeviceParam":
                    return AndroidHost.SectionJson("ClientDeviceParam");
                case Activity + "#GetMiitInfo":
                    AndroidHost.SendMessage(Arg(args, 0), Arg(args, 1), Json("oaid", AndroidHost.Get("oaid")));
                    return null;
                case Activity + "#InitSdk":
                    // The game reports its own init success; the Java side sends nothing back.
                    Debug.Log("Java: InitSdk " + Arg(args, 2));
                    return null;
                case Activity + "#Login":
                case Activity + "#ChangeUser":
                    AndroidHost.SendMessage(Arg(args, 0), Arg(args, 1), AndroidHost.Get("login_user_id"));
                    return null;
                case Activity + "#Pay":
                case Activity + "#openH5WebView":
                    Debug.Log("Java: " + method + " " + Arg(args, 2) + " -> not paid");
                    AndroidHost.SendMessage(Arg(args, 0), Arg(args, 1), AndroidHost.Get("pay_result"));
                    return null;
                case Activity + "#Exit":
                    Application.Quit();
                    return null;
                case Activity + "#AutoUpdate":
                case Activity + "#openBrowser":
                case Activity + "#openWebView":
                case Activity + "#openNormalWebView":
                case Activity + "#openServiceWebView":
                    // No browser or web view here: the page is only logged.
                    Debug.Log("Java: " + method + " " + Arg(args, 0));
                    return null;
                case Activity + "#CopyTextToClipboard":
                    _clipboard = Arg(args, 0) ?? string.Empty;
                    return null;
                case Activity + "#GetClipboardContent":
                    return _clipboard;
                case Activity + "#CopyImgToAlbum":
                    return CopyToAlbum(Arg(args, 0));
                case Activity + "#OpenOtherApp":
                    int opened;
                    int.TryParse(AndroidHost.Get("open_other_app"), out opened);
                    return opened;
                case Activity + "#GetImagePhone":
                case Activity + "#GetImageAlbum":
                    // No camera or album here: the picked file is the setting, empty for cancelled.
                    AndroidHost.SendMessage(AndroidHost.Get("image_receiver"), "onImageComplete", AndroidHost.Get("image_path"));
                    return null;

                // WeChat SDK.
                case WeChatSdk + "#IsWXAppInstalled":
                    return AndroidHost.Get("wechat_installed") == "true";
                case WeChatSdk + "#WeChatAuth":
                {
                    string code = AndroidHost.Get("wechat_auth_code");
                    if (string.IsNullOrEmpty(code))
                        AndroidHost.SendMessage(Arg(args, 0), "OnWeChatAuthFail", "Failed");
                    else
                        AndroidHost.SendMessage(Arg(args, 0), "OnWeChatAuthSucc", Json("Code", code, "Action", Arg(args, 1)));
                    return null;
                }
                case WeChatSdk + "#ShareImage":
                    // WeChat takes the picture: a copy goes to its folder.
                    CopyToAlbum(Arg(args, 2), "WeChat");
                    AndroidHost.SendMessage(Arg(args, 0), "OnSendMessageToWX", AndroidHost.Get("wechat_share_result"));
                    return null;

                // Log upload.
                case ThirdLogApi + "#WriteEvent":
                    Debug.Log("ThirdLogApi: " + Arg(args, 0) + " " + Arg(args, 1));
                    return null;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + obj.className + "." + method);
        }

        static string Arg(object[] args, int i)
        {
            return i < args.Length && args[i] != null ? Convert.ToString(args[i], System.Globalization.CultureInfo.InvariantCulture) : null;
        }

        static string Json(params string[] pairs)
        {
            var sb = new StringBuilder("{");
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                if (i > 0)
                    sb.Append(',');
                sb.Append(JsonSerializer.Serialize(pairs[i])).Append(':').Append(JsonSerializer.Serialize(pairs[i + 1] ?? string.Empty));
            }
            return sb.Append('}').ToString();
        }

        /// <summary>The album (or WeChat's folder of shared pictures) is a folder under persistentDataPath.</summary>
        static bool CopyToAlbum(string path, string folder = "Album")
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            string album = Path.Combine(Application.persistentDataPath, folder);
            Directory.CreateDirectory(album);
            File.Copy(path, Path.Combine(album, Path.GetFileName(path)), true);
            return true;
        }
    }
}
