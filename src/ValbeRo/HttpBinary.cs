using UnityEngine;
using QWLib;

namespace ValbeRo
{
    public class HttpBinary : HttpFile
    {
        /// <summary>
        /// UseCache is set before SetUrl, which reads it to pick the cached file.
        /// </summary>
        public HttpBinary(string url, bool bUseCache)
        {
            _bUseCache = bUseCache;
            SetUrl(url);
        }

        protected override void onRecvData()
        {
            // Missing bytes are reported as an error and nothing is saved.
            if (_www.bytes.IsNullOrDestroyed())
            {
                CallBack(HttpResult.Error);
                return;
            }

            _saveData = _www.bytes;
            // Writes to disk only when a path was given, before success is reported so callbacks
            // can read the file.
            if (!_filePath.IsNullOrEmpty())
            {
                saveData(_saveData);
            }

            CallBack(HttpResult.Succ);
        }
    }
}
