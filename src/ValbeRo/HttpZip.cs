/*
 * Downloads a zip archive through HttpBinary and extracts it into outputPath. onRecvData makes
 * sure the folder exists, keeps the bytes in SaveData, and reports through onCallback whether
 * extraction succeeded. Extraction streams each entry to disk and skips entries whose resolved
 * path falls outside the output folder.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using QWLib;

namespace ValbeRo
{
    public class HttpZip : HttpBinary
    {
        /// <summary>
        /// Must be set before the response arrives; when it is empty, onRecvData returns without
        /// calling onCallback.
        /// </summary>
        public string outputPath;

        public HttpZip(string url, bool bUseCache)
            : base(url, bUseCache)
        {
        }

        protected override void onRecvData()
        {
            if (outputPath.IsNullOrEmpty())
            {
                return;
            }
                
            if (!Directory.Exists(outputPath))
            {
                PathTool.CreateDir(outputPath);
                // Rechecks after PathTool.CreateDir and stops without a callback if the folder
                // still does not exist.
                if (!Directory.Exists(outputPath))
                    return;
            }
            if (!_www.bytes.IsNullOrDestroyed())
            {
                SaveData = _www.bytes;
                // Succ is reported only when extraction completes; otherwise Error.
                CallBack(UnzipFile(SaveData, outputPath) ? HttpResult.Succ : HttpResult.Error);
            }
            else
            {
                CallBack(HttpResult.Error);
            }
        }

        /// <summary>
        /// 解压
        /// </summary>
        private bool UnzipFile(byte[] _fileBytes, string _outputPath, string _password = null)
        {
            // Null bytes or an empty path return false before any disk access; otherwise the bytes
            // are wrapped in a MemoryStream for the stream overload.
            if (_fileBytes == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(_outputPath))
            {
                return false;
            }
            return UnzipFile(new MemoryStream(_fileBytes), _outputPath, _password);
        }

        /// <summary>
        /// 解压
        /// </summary>
        internal static bool UnzipFile(Stream _inputStream, string _outputPath, string _password = null)
        {
            // Returns true once all entries have been read, even if some were skipped. A write
            // error returns false and stops extraction, leaving the files already written on disk.
            // Exceptions from GetNextEntry are not caught here.
            if (_inputStream == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(_outputPath))
            {
                return false;
            }
            if (!Directory.Exists(_outputPath))
            {
                Directory.CreateDirectory(_outputPath);
            }

            using (ZipInputStream zipInputStream = new ZipInputStream(_inputStream))
            {
                if (!string.IsNullOrEmpty(_password))
                {
                    // One password is used for every entry in the archive.
                    zipInputStream.Password = _password;
                }
                int size = 0;
                ZipEntry zipEntry = null;
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    // An entry with an empty name has no target path, so it is skipped.
                    if (string.IsNullOrEmpty(zipEntry.Name))
                    {
                        continue;
                    }
                    string zipEntryFilePath = PathTool.Combine(_outputPath, zipEntry.Name);
                    // An entry such as '../x.txt' resolves outside _outputPath and is logged and
                    // skipped instead of written.
                    if (!IsInsideFolder(zipEntryFilePath, _outputPath))
                    {
                        UnityEngine.Debug.LogError("[ZipUtility.UnzipFile]: entry outside output folder: " + zipEntry.Name);
                        continue;
                    }
                    string zipEntryDirectoryPath = Path.GetDirectoryName(zipEntryFilePath);
                    // The parent folder is created first because archives may list files without
                    // separate folder entries.
                    PathTool.CreateDir(zipEntryDirectoryPath);
                    if (zipEntry.IsDirectory)
                    {
                        Directory.CreateDirectory(zipEntryFilePath);
                        continue;
                    }
                    try
                    {
                        // File.Create overwrites existing files. Directory entries are handled
                        // above and do not reach this line.
                        using (FileStream fileStream = File.Create(zipEntryFilePath))
                        {
                            // Copies in 1024-byte chunks until Read returns 0, which ends the
                            // current entry, not the archive.
                            byte[] bytes = new byte[1024];
                            while (true)
                            {
                                size = zipInputStream.Read(bytes, 0, bytes.Length);
                                if (size > 0)
                                {
                                    fileStream.Write(bytes, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        UnityEngine.Debug.LogError("[ZipUtility.UnzipFile]: " + ex.ToString());
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares full paths after adding a trailing separator to the folder, so a sibling folder
        /// does not pass as inside. For example, 'out' becomes '.../out/': '.../out/a.txt' matches,
        /// but '.../out2/a.txt' does not. Ordinal comparison is case-sensitive.
        /// </summary>
        private static bool IsInsideFolder(string filePath, string folderPath)
        {
            string fullFolder = Path.GetFullPath(folderPath);
            if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) && !fullFolder.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                fullFolder += Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(fullFolder, StringComparison.Ordinal);
        }
    }
}
