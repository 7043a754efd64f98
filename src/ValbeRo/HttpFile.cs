using System;
using System.IO;
using UnityEngine;
using QWLib;

namespace ValbeRo
{
    public class HttpFile : HttpItem
    {
        protected string _strContent;
        protected string _fileName;
        protected string _filePath;
        protected OnDownCdnFile _onCallback = null;
        protected byte[] _saveData = null;

        /// <summary>
        /// Read by SetUrl, and by HttpPicture and HttpTxt to decide whether to write the download
        /// to disk.
        /// </summary>
        public bool _bUseCache = false; //是否从cdn下载的文件，也需要从本地读取缓存。是的话，优先本地缓存。
        /// <summary>
        /// Set only by SetUrl: true when the hashed cache file already existed at the moment the
        /// URL was assigned.
        /// </summary>
        protected bool _bHaveCache = false;

        // 文本数据
        public string strContent
        {
            get { return _strContent; }
            set { _strContent = value; }
        }

        // 文件名
        public string fileName { get { return _fileName; } }

        // 保存路径
        public string filePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        public OnDownCdnFile onCallback
        {
            get { return _onCallback; }
            set { _onCallback = value; }
        }
        public byte[] SaveData
        {
            get { return _saveData; }
            set { _saveData = value; }
        }

        public bool UseCache
        {
            get { return _bUseCache; }
            set { _bUseCache = value; }
        }
        public bool HaveCache
        {
            get { return _bHaveCache; }
        }

        /// <summary>
        /// Default success path: reports Succ and fileName to the base _onFunc only; it neither
        /// writes to disk nor calls onCallback.
        /// </summary>
        protected override void onRecvData()
        {
            if (_onFunc != null)
                _onFunc(HttpResult.Succ, fileName);
        }

        /// <summary>
        /// Creates parent folders, then writes the bytes to _filePath, truncating any existing
        /// file. Input for which IsNullOrDestroyed is true returns true with nothing written.
        /// Exceptions are logged and returned as false instead of propagating.
        /// </summary>
        protected bool saveData(byte[] data)
        {
            if (data.IsNullOrDestroyed())
                return true;
            try
            {
                CreateDir();
                Debug.Log(_filePath);
                using (FileStream saveStream = new FileStream(_filePath, FileMode.Create))
                {
                    saveStream.Write(data, 0, data.Length);
                    saveStream.Flush();
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Text variant with the same rules; StreamWriter with append false replaces the file's
        /// contents.
        /// </summary>
        protected bool saveData(string data)
        {
            if (data.IsNullOrDestroyed())
                return true;

            try
            {
                CreateDir();
                using (StreamWriter sw = new StreamWriter(_filePath, false))
                {
                    sw.Write(data);
                    sw.Flush();
                    sw.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public override bool init(string url, float timeOut, onHttpCallback func = null)
        {
            return base.init(url, timeOut, func);
        }

        public override bool init(float timeOut, onHttpCallback func = null)
        {
            return base.init(timeOut, func);
        }

        /// <summary>
        /// An existing file is replaced whether or not bOverride is set, because saveData opens
        /// with FileMode.Create; bOverride only adds a delete first.
        /// </summary>
        public virtual bool saveFile(string path, bool bOverride = false)
        {
            _filePath = path;
            if (System.IO.File.Exists(_filePath))
            {
                if (bOverride)
                    System.IO.File.Delete(_filePath);
            }
            return saveData(_saveData);
        }

        /// <summary>
        /// The failure code reaches onCallback, and the result text is dropped.
        /// </summary>
        protected override void onFailed(HttpResult ret, string result)
        {
            CallBack(ret);
        }

        protected void CallBack(HttpResult ret)
        {
            if (!onCallback.IsNullOrDestroyed())
                onCallback(ret, this);
        }

        /// <summary>
        /// Creates the folder part of _filePath, cut at the last platform separator. With '/',
        /// 'a/b/c' creates 'a/b'; a path with no separator creates nothing.
        /// </summary>
        protected void CreateDir()
        {
            int nIndex = _filePath.LastIndexOf(Path.DirectorySeparatorChar);
            if (nIndex >= 0)
            {
                PathTool.CreateDir(_filePath.Substring(0, nIndex));
            }
        }

        public override void SetUrl(string url)
        {
            _strUrl = url;
            _fileName = GetCacheFileNameWithoutExtension();
            _filePath = System.IO.Path.Combine(GetCdnCachePath(), _fileName);
            _bHaveCache = System.IO.File.Exists(_filePath);

            if (_bUseCache && _bHaveCache)  //有的话不会再读实际的非资源管理器中资源
            {
                _strUrl = "file:///" + _filePath;
            }
        }

        /// <summary>
        /// No extension is added, and a negative hash gives a name starting with '-'. An empty URL
        /// gives an empty name, so filePath becomes the cache folder itself.
        /// </summary>
        protected string GetCacheFileNameWithoutExtension()
        {
            if (_strUrl.IsNullOrEmpty())
                return string.Empty;

            int code = _strUrl.GetHashCode();
            string strName = code.ToString();
            return strName;
        }

        /// <summary>
        //从cdn下载的东西，存在本地cdncache文件夹
        /// </summary>
        protected string GetCdnCachePath()
        {
            // Creates the folder on first use so callers can write into it directly; the returned
            // path ends with '/'.
            string path = string.Format("{0}/cdncache/", Application.persistentDataPath);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return path;
        }
    }
}
