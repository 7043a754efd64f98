// Stand-in for the Unity engine: Application, Screen, SystemInfo and their enums, as Unity's Android player reports them.
// Paths: dataPath = Host.DataPath; persistentDataPath = env UNITY_PERSISTENT_DATA or <cwd>/PersistentData (created);
// streamingAssetsPath = the APK assets URL "jar:file://<dataPath>!/assets", which WWW reads from <dataPath>/StreamingAssets.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        public static string dataPath => Host.DataPath;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(persistentDataPath, "TemporaryCache");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath => "jar:file://" + dataPath + "!/assets";

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static bool isFocused => true;
        // Settable here (not in Unity) so a test can take the network away.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version => "1.0";
        public static string productName => "FishingGame";
        public static string companyName => "DefaultCompany";
        public static string identifier => "com.example.fishinggame";
        public static string unityVersion => "2018.4.0f1";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void Quit() => Host.RequestQuit();
        public static void Quit(int exitCode) => Host.RequestQuit();

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public static class Screen
    {
        static int s_Width = 1280, s_Height = 720;

        public static int width => s_Width;
        public static int height => s_Height;
        public static float dpi => 320f;
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        static string s_DeviceId;

        public static string deviceModel => "StandIn Android Device";
        public static string deviceName => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Handheld;
        public static string operatingSystem => "Android OS 10 / API-29 (stand-in on " + RuntimeInformation.OSDescription + ")";
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024L * 1024L));
        public static string graphicsDeviceName => "StandIn GPU";
        public static int graphicsMemorySize => 1024;
        public static bool supportsAccelerometer => false;
        public static bool supportsVibration => false;

        // Stable per machine: MD5 of the machine id (or the machine's name), as 32 hex digits like Android's id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId != null) return s_DeviceId;
                string seed = null;
                try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim(); } catch (Exception) { }
                if (string.IsNullOrEmpty(seed)) seed = Environment.MachineName;
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes("unity-device:" + seed));
                s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                return s_DeviceId;
            }
        }
    }
}
