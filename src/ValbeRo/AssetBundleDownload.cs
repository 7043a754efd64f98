/*
 * Downloads a list of asset bundle files through the CDN file manager while limiting how many
 * requests run at once. StartDownloadList resets the shared counters and InitDown starts the first
 * batch. Each completion callback then reports progress and starts the next pending item. When the
 * final completion arrives, the update manager saves the manifest only if no download failed, and
 * a Finish event is sent. AbFileItem describes one file to fetch; two items are equal when both
 * name and hash match.
 */
using UnityEngine;
using ValbeRo;
using QWLib;

namespace ValbeRo
{
    public class AbFileItem
    {
        public string fileUrl;
        public string filePath;
        public Hash128 hashCode;
        public string fileName;

        public string GetKey()
        {
            return fileName;
        }

        /// <summary>
        /// A null argument or one that is not an AbFileItem yields false; otherwise fileName and
        /// hashCode must both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            AbFileItem abFileItem = obj as AbFileItem;

            if (abFileItem.IsNullOrDestroyed())
            {

                return false;

            }

            if (fileName != abFileItem.fileName)
            {

                return false;

            }

            if (hashCode != abFileItem.hashCode)
            {

                return false;

            }

            return true;

        }

        /// <summary>
        /// Only the hash feeds the hash code, which stays consistent with Equals because equal
        /// items always share a hash.
        /// </summary>
        public override int GetHashCode()
        {

            return hashCode.GetHashCode();

        }

    }


    public class AbFilesDownload
    {
        private AbFileItem[] _downList;
        private int _curDownIndex;
        private int _totalDownCount;
        /// <summary>
        /// Upper bound on simultaneous downloads; InitDown starts the smaller of this value and the
        /// list length.
        /// </summary>
        private int _threadDownCount;
        private int _finishDownCount;
        private bool _anyFailed;

        /// <summary>
        /// Counters are reset first so that progress and completion are measured against the new
        /// list alone.
        /// </summary>
        public void StartDownloadList(AbFileItem[] downList)
        {
            _finishDownCount = 0;
            _curDownIndex = 0;
            _totalDownCount = 0;
            _anyFailed = false;

            this._downList = downList;
            InitDown();
        }
        private void InitDown()
        {
            int maxThreadCount, i;

            _totalDownCount = _downList.Length;
            // Example: with 10 items and a limit of 3, indices 0 to 2 start here and _curDownIndex
            // ends at 3; each later completion then starts one more item.
            if (_totalDownCount > _threadDownCount)
            {
                maxThreadCount = _threadDownCount;
            }
            else
            {
                maxThreadCount = _totalDownCount;
            }
            if (maxThreadCount > 0)
            {
                // Progress 0 is announced once, before any request is issued.
                EventSystem.SendEvent(Event_START.Downloading, (object)0);
                for (i = 0; i < maxThreadCount; i++)
                {
                    DownLoadNextFile(_curDownIndex);

                    _curDownIndex++;
                }
            }

        }
        private void DownLoadNextFile(int index)
        {
            AbFileItem fileItem = _downList[index];
            // A null entry is skipped and no request is made for it.
            if (fileItem.IsNullOrDestroyed())
            {
                return;
            }

            ManagerBase<CdnFileManager, ICdnFileManager>.Instance.DownAssetBundle(fileItem.fileUrl, fileItem.filePath, true, OnDownload, 0);
        }

        /// <summary>
        /// 下载完成
        /// </summary>
        private void OnDownload(HttpResult ret, HttpFile file)
        {
            _finishDownCount++;

            // Example: the 3rd completion out of 4 sends 0.75.
            float p = (float)_finishDownCount / (float)_totalDownCount;
            EventSystem.SendEvent(Event_START.Downloading, p);

            if (ret == HttpResult.Succ)
            {
                Debug.Log(string.Format("recv file:{0}, recv count = {1}", file.strUrl, _finishDownCount));
            }
            else
            {
                Debug.LogError(string.Format("Download assetBudle Failed :{0}", file.strUrl));
                _anyFailed = true;
            }

            HttpAssetBudle budle = file as HttpAssetBudle;
            if (!budle.IsNullOrDestroyed())
            {
                budle.Release();
            }

            // Failures still count as finished, so completion fires even if some downloads failed.
            if (_finishDownCount == _totalDownCount)
            {
                // The new manifest is kept only when every file landed, so a failed one is
                // fetched again on the next check.
                if (!_anyFailed) Singleton<AssetBundleUpdateManager, IAssetBundleUpdateManager>.Instance.GetAbUpdateFileParse().SaveManifest();
                EventSystem.SendEvent(Event_START.Finish, null);
            }
            else if (_curDownIndex <= _totalDownCount - 1)
            {
                DownLoadNextFile(_curDownIndex);
                _curDownIndex++;
            }
        }

    }
}
