using System;
using System.IO;

namespace ValbeRo
{
    /// <summary>
    /// Unpacks a zip held in memory into a folder, with start and finish callbacks. It runs at
    /// once on the caller's thread, through the same extraction loop as HttpZip.
    /// </summary>
    public static class ZipUtility
    {
        public class UnZipEvents
        {
            public Action OnStart;
            /// <summary>True when every entry was written.</summary>
            public Action<bool> OnFinish;
        }

        public static bool UnzipFile(byte[] fileBytes, string outputPath, string password = null, UnZipEvents unZipEvents = null)
        {
            if (unZipEvents != null && unZipEvents.OnStart != null)
            {
                unZipEvents.OnStart();
            }
            // No data, no folder or a damaged archive counts as a failed unzip, and OnFinish still
            // reports it, so the caller always goes on.
            bool result;
            try
            {
                result = fileBytes != null && fileBytes.Length > 0
                    && HttpZip.UnzipFile(new MemoryStream(fileBytes), outputPath, password);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("[ZipUtility.UnzipFile]: " + ex.ToString());
                result = false;
            }
            if (unZipEvents != null && unZipEvents.OnFinish != null)
            {
                unZipEvents.OnFinish(result);
            }
            return result;
        }
    }
}
