// Stand-in for the Unity engine: Application, Screen, SystemInfo and their enums, as Unity's Android player reports them.
// Paths: dataPath = Host.DataPath; persistentDataPath = env UNITY_PERSISTENT_DATA or <cwd>/PersistentData (created).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ScreenOrientation { }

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
        public static bool isPlaying => true;
        // Settable here (not in Unity) so a test can take the network away.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// A fixed name in this stub, where Unity returns the product name set in the player
        /// settings.
        /// </summary>
        public static string productName => "FishingGame";
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit() => Host.RequestQuit();
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here, while Unity reports the device's current
        /// resolution.
        /// </summary>
        static int s_Width = 1280, s_Height = 720;

        public static int width => s_Width;
        public static int height => s_Height;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        static string s_DeviceId;

        public static string deviceModel => "StandIn Android Device";
        public static string operatingSystem => "Android OS 10 / API-29 (stand-in on " + RuntimeInformation.OSDescription + ")";
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024L * 1024L));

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
