/*
 * Fetches the lists of VIP recharge items for each recharge type from a server and keeps them in
 * memory and in per-user files on disk. A request sends the md5 of the last saved list. If the
 * server replies with the same md5, the list is read back from the local file. If the md5 differs,
 * the new item list is parsed, sorted, stored and saved. The in-memory lists and the md5 values
 * for each type are shared by the request path, the cache readers and the settings store, and they
 * are cleared on login.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QWData;
using ValbeRo;

namespace QWLib
{
    /// <summary>
    /// Clear, then Init, must run before any request, since the cache directory path is only set in
    /// Init.
    /// </summary>
    public class VipRechargeManager : ManagerBase<VipRechargeManager, IVipRechargeManager>, IVipRechargeManager
    {
        private string _cachePath;
        /// <summary>
        /// Holds only non-empty lists, because both the network path and the file path store a list
        /// only when it has items.
        /// </summary>
        private Dictionary<VipRechargeType, List<VipRechargeItem>> _rechargeItemsDict = new Dictionary<VipRechargeType, List<VipRechargeItem>>();
        /// <summary>
        /// An md5 of string.Empty means there is no usable cache for that type. The server is then
        /// sent an empty md5, so its reply should differ and carry the full list.
        /// </summary>
        private Dictionary<VipRechargeType, string> _md5Dict = new Dictionary<VipRechargeType, string>();

        public override void Clear()
        {
            _rechargeItemsDict.Clear();
            _md5Dict.Clear();
        }

        public override void Init()
        {
            base.Init();
            _cachePath = string.Format("{0}/cdncache/", UnityEngine.Application.persistentDataPath);
            if (!Directory.Exists(_cachePath))
            {
                Directory.CreateDirectory(_cachePath);
            }
        }

        /// <summary>
        /// Both dictionaries are keyed by type alone, while the files and settings keys include the
        /// user's uin. Clearing on login stops one user's lists or md5 values from being served to
        /// the next user.
        /// </summary>
        public override void OnLogin()
        {
            base.OnLogin();
            Clear();
        }

		public bool HasServerData(VipRechargeType type)
		{
			return _rechargeItemsDict.ContainsKey(type);
		}
		/// <summary>
		/// Searches every type in dictionary enumeration order and returns the first item whose
		/// rechargeId matches. Returns null if no stored list has that id.
		/// </summary>
		public VipRechargeItem getVipRechargeItem(int id)
		{
			foreach(var pair in _rechargeItemsDict)
			{
				var item = pair.Value.Find(delegate(VipRechargeItem x){
					return id == x.rechargeId;
				});
				if(item != null)
				{
					return item;
				}
			}
			return null;
		}

        /// <summary>
        /// With useCache, a list already in memory is handed back at once with no request.
        /// Otherwise a GET with a 10-unit timeout is sent and the result arrives through
        /// OnReqVipRechargeItemsCallback.
        /// </summary>
        public void ReqVipRechargeItems(VipRechargeType type, bool useCache, OnVipRechargeItemsGotten gottonCallback)
        {
            if (useCache)
            {
                if (_rechargeItemsDict.ContainsKey(type))
                {
                    if (!Extension.IsNullOrDestroyed(gottonCallback))
                    {
                        gottonCallback(_rechargeItemsDict[type]);
                    }
                    return;
                }
            }
            string url = GetVipRechargeItemsUrl(type);
            int reqID = SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10, delegate(HttpResult ret, string returnMsg)
            {
                OnReqVipRechargeItemsCallback(ret, returnMsg, type, useCache, gottonCallback);
            });
            if (reqID != 0)
            {
                if (!Extension.IsNullOrDestroyed(gottonCallback))
                    gottonCallback(null);
            }
        }

        /// <summary>
        /// Returns on one of three paths. A changed md5 means the list is parsed here. A matching
        /// md5 means the callback is left to ReadLoaclData. Any other outcome passes a null list to
        /// the callback.
        /// </summary>
        private void OnReqVipRechargeItemsCallback(HttpResult ret, string result, VipRechargeType type, bool useCache, OnVipRechargeItemsGotten gottonCallback)
        {
            bool gotonCacheData = false;
            string string_md5 = string.Empty;
            List<VipRechargeItem> items = null;
            JsonData content = null;
            if (ret == HttpResult.Succ)
            {
                if (!Extension.IsNullOrEmpty(result))
                {
                    content = result.ToJsonData();
                    if (!Extension.IsNullOrDestroyed(content) && content.Contains("itemlist"))
                    {
                        string_md5 = content.GetString("md5");
                        // The server echoes back an md5. If it matches the one sent, its itemlist
                        // is not parsed, and the list is taken from the local file instead.
                        if (string_md5 != GetMd5(type))
                        {
                            string string_discount = string.Empty;
                            // Only NovicePackage carries a discount. It is copied into every
                            // item's rebate field.
                            if (type == VipRechargeType.NovicePackage)
                            {
                                string_discount = content.GetString("discount");
                            }
                            JsonData itemsJson = content.GetJsonData("itemlist");
                            if (!Extension.IsNullOrDestroyed(itemsJson))
                            {
                                items = AnalyticVipRechargeItem(itemsJson, string_discount);
                                if (type == VipRechargeType.NovicePackage)
                                {
                                    items.Sort(VipRechargeItem.SortByPrice);
                                }
                                else
                                {
                                    items.Sort(VipRechargeItem.SortByPos);
                                }
                            }
                        }
                        else
                        {
                            gotonCacheData = true;
                            ReadLoaclData(type, gottonCallback);
                        }
                    }
                }
            }
            else
            {
                // A failed request makes URLManager switch to its next recharge URL, so a later
                // request can use it. Items stay null in this case.
                ManagerBase<URLManager, IURLManager>.Instance.SwitchRechargeIndex();
            }
            // ReadLoaclData calls the callback itself, so returning here keeps it from being
            // called twice.
            if (gotonCacheData)
            {
                return;
            }
            if (!Extension.IsNullOrDestroyed(items) && items.Count > 0)
            {
                _rechargeItemsDict[type] = items;
                // Without useCache, the list is kept in memory only, and the stored md5 and file
                // are left as they were.
                if (useCache)
                {
                    _md5Dict[type] = string_md5;
                    // The md5 is written to settings only after the file was written. A saved md5
                    // therefore never points at a file that failed to write.
                    if (SaveFile(result, type))
                    {
                        SaveMd5(type, string_md5);
                    }
                }
            }
            else
            {
                // An empty or failed result clears the md5, so the next request asks for the full
                // list again.
                _md5Dict[type] = string.Empty;
            }
            if (gottonCallback != null)
            {
                gottonCallback(items);
            }
        }

        private void ReadLoaclData(VipRechargeType type, OnVipRechargeItemsGotten gottonCallback)
        {
            string cachePath = GetCacheFilePath(type);
            string localUrl = "file:///" + cachePath;
            ManagerBase<CdnFileManager, ICdnFileManager>.Instance.DownloadFile(localUrl, false, delegate (HttpResult result, HttpFile file)
            {
                List<VipRechargeItem> items = null;
                if (result == HttpResult.Succ)
                {
                    HttpTxt txt = (HttpTxt)file;
                    JsonData content = txt.strContent.ToJsonData();
                    if (!Extension.IsNullOrDestroyed(content))
                    {
                        string discount = string.Empty;
                        if (type == VipRechargeType.NovicePackage)
                        {
                            discount = content.GetString("discount");
                        }
                        if (content.Contains("itemlist"))
                        {
                            JsonData itemsJson = content.GetJsonData("itemlist"); 
                            items = AnalyticVipRechargeItem(itemsJson, discount);
                            if (type == VipRechargeType.NovicePackage)
                            {
                                items.Sort(VipRechargeItem.SortByPrice);
                            }
                            else
                            {
                                items.Sort(VipRechargeItem.SortByPos);
                            }
                            _rechargeItemsDict[type] = items;
                        }
                    }
                }
                // A missing file, bad JSON or empty list clears the md5 both in memory and in
                // settings, so the next request fetches the full list from the server.
                if (items == null || items.Count == 0)
                {
                    _md5Dict[type] = string.Empty;
                    SaveMd5(type, string.Empty);
                }
                if (gottonCallback != null)
                {
                    gottonCallback(items);
                }
            }, 30u);
        }

        /// <summary>
        /// Always returns a list and never null, which is empty if the input is not a JSON array.
        /// Entries that CreateItem cannot turn into an item are skipped.
        /// </summary>
        private List<VipRechargeItem> AnalyticVipRechargeItem(JsonData jsonArray, string rebate)
        {
            List<VipRechargeItem> items = new List<VipRechargeItem>();
            if (!Extension.IsNullOrDestroyed(jsonArray) && jsonArray.IsArray)
            {
                for (int i = 0; i < jsonArray.Count; ++i)
                {
                    VipRechargeItem item = VipRechargeItem.CreateItem(jsonArray[i]);
                    if (!Extension.IsNullOrDestroyed(item))
                    {
                        item.rebate = rebate;
                        items.Add(item);
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Overwrites any earlier file for this user and type. Any exception is logged and reported
        /// as false.
        /// </summary>
        private bool SaveFile(string content, VipRechargeType type)
        {
            bool isSucc = true;
            try
            {
                string localFilepath = GetCacheFilePath(type);
                StreamWriter sw = new StreamWriter(localFilepath, false);
                sw.Write(content);
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                isSucc = false;
                UnityEngine.Debug.LogError(e.Message);
            }
            return isSucc;
        }

        private string GetVipRechargeItemsUrl(VipRechargeType type)
        {
            string urlTurple = string.Empty;
            HttpGetMode mode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetRechargeItemListUrl(), string.Empty);
            mode.AddCommonParam();
            // An empty md5 is sent when no valid cache exists.
            mode.AddParam("md5", GetMd5(type), true);
            mode.AddParam("item_type", ((int)type).ToString(), true);
            urlTurple = mode.GetUrl(true);
            return urlTurple;
        }

        private string GetCacheFilePath(VipRechargeType type)
        {
            // For example, uin 1001 and type value 2 give "recharge_1001_2" under the cdncache
            // directory.
            string file = string.Format("recharge_{0}_{1}", DataModule<DataUser>.Instance.uin, (int)type);
            string cacheFilePath = PathTool.Combine(_cachePath, file);
            return cacheFilePath;
        }

        /// <summary>
        /// Reads the md5 from settings once per type and keeps it in memory. Later calls use the
        /// kept value until Clear or a later update changes it.
        /// </summary>
        private string GetMd5(VipRechargeType type)
        {
            string md5 = string.Empty;
            if (!_md5Dict.ContainsKey(type))
            {
                md5 = GetLocalMd5(type);
                _md5Dict[type] = md5;
            }
            else
            {
                md5 = _md5Dict[type];
            }
            return md5;
        }

        private string GetLocalMd5(VipRechargeType type)
        {
            string key = string.Format("Recharge_Md5_{0}_{1}", DataModule<DataUser>.Instance.uin, (int)type);
            string md5 = Utility.SettingTool.ReadString(key, string.Empty);
            if (!Extension.IsNullOrEmpty(md5))
            {
                string filePath = GetCacheFilePath(type);
                // A saved md5 whose cache file has gone is reset to empty, both in the return
                // value and in settings, so the server will not report the list as unchanged when
                // there is no file to read.
                if (!File.Exists(filePath))
                {
                    md5 = string.Empty;
                    SaveMd5(type, md5);
                }
            }
            return md5;
        }

        private void SaveMd5(VipRechargeType type, string md5)
        {
            string key = string.Format("Recharge_Md5_{0}_{1}", DataModule<DataUser>.Instance.uin, (int)type);
            Utility.SettingTool.Save(key, md5);
        }
    }
}
