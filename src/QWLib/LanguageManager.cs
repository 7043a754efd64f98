/*
 * Loads the language list and the current language's text table, then answers text lookups by
 * numeric key. Init picks the saved or first listed language and calls switchLanguage, which fills
 * _dictLang from that language's JSON file. A second path asks the game server for text: getString
 * with a callback queues it per key. onRecvLanguageString then runs the queue and caches the reply
 * in stringDict, which login and update notices empty. Sprites come from a per-language atlas
 * folder and are cached by name.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
using System.Runtime.CompilerServices;
using QWData;
using QWPacket;
using FishStructs;

namespace QWLib
{
    /// <summary>
    /// One entry of the language list. type is the numeric id matched against the saved choice, and
    /// filename names the text file under the Language folder.
    /// </summary>
    public class LanuageItem
    {
        public int type;
        public string name;
        public string filename;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool readType()
        {
            Utility.SettingTool.DeleteKey("curLanguage");
            type = Utility.SettingTool.ReadInt("curLanguage", -1);
            return type > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void save()
        {
            Utility.SettingTool.Save("curLanguage", type);
        }
    }


    /// <summary>
    /// 多语言资源管理
    /// 
    ///
    ///1 资源 -  Atlas_MultiLanguage
    ///2 Language
    /// </summary>
    public class LanguageManager : MonoManagerBase<LanguageManager, ILanguageManager>, ILanguageManager
    {
        /// <summary>
        /// Callback that receives the text for a key requested from the server.
        /// </summary>
        public delegate void LanguageFunc(string value);

        /// <summary>
        /// Named text keys; each name ends in its key.
        /// </summary>
        public static class tag
        {
            public const int NET_LOGIN_1044 = 1044;
            public const int NET_LOGIN_2073 = 2073;
            public const int NET_LOGIN_10100055 = 10100055;
        }

        private List<LanuageItem> _languageList = new List<LanuageItem>();
        /// <summary>
        /// Text for the current language by integer key, rebuilt by switchLanguage and emptied by
        /// Clear.
        /// </summary>
        private Dictionary<int, string> _dictLang = new Dictionary<int, string>();
        /// <summary>
        /// Nothing in this class removes entries, so a name keeps the sprite loaded under whichever
        /// language was current at its first request.
        /// </summary>
        private Dictionary<string, Sprite> _dicSprite = new Dictionary<string, Sprite>();
        /// <summary>
        /// With VALUE getString returns the text; KEY and EMPTY make it return the key itself or an
        /// empty string. Init resets this to VALUE.
        /// </summary>
        RETURN_TYPE _type = RETURN_TYPE.VALUE;
        LanuageItem _curType = new LanuageItem();
        string _languagePath = "Language";
        string _languageListFile = "Language.list";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setReturnType(RETURN_TYPE type = RETURN_TYPE.VALUE)
        {
            _type = type;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanuageItem[] getLanguages()
        {
            return _languageList.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Clear()
        {
            _dictLang.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init()
        {
            _curType.readType();
            setReturnType(); ;
            // Returning here skips registering both event handlers, so a missing or empty list
            // also disables server-side text.
            if (!initLanguageList() || _languageList.Count == 0)
            {
                QWDebug.Error("init languageList Failed");
                return;
            }

            // With no saved choice and no list entry of type -1, the first listed language becomes
            // the default.
            if (_curType.type == -1)
                _curType = _languageList[0];
            switchLanguage(_curType);

            EventSystem.Register(Event_Commen.recvLanguageString, onRecvLanguageString);
            EventSystem.Register(Event_Commen.NotifyUpdateLanguage, OnRecvUpdateLanguage);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getString(string key)
        {

            int keyInt;
            // A non-numeric key yields an empty string, unlike a missing numeric key, which yields
            // the key.
            if (!int.TryParse(key, out keyInt))
                return string.Empty;

            return getString(keyInt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getString(int key)
        {
            if (_type == RETURN_TYPE.EMPTY)
                return string.Empty;
            else if (_type == RETURN_TYPE.KEY)
                return key.ToString();

            // A missing key logs a warning and returns its digits, e.g. 1044 gives "1044", so
            // untranslated text stays visible.
            if (_dictLang.ContainsKey(key))
                return _dictLang[key];
            else
            {
                Debug.LogWarning("cant find Language key:" + key);
                return key.ToString();
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanuageItem getCurLangType()
        {
            return _curType;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool initLanguageList()
        {
            string resName = PathTool.Combine(_languagePath, _languageListFile);


            try
            {
                // Rebuilt from scratch on each call, so repeated calls don't duplicate entries.
                _languageList.Clear();

                TextAsset text = ResourceManager.Instance.getResource<TextAsset>(resName);
                JsonData jsonData = LitJson.JsonExtension.ToJsonData(text.text);

                // Each element is an object with type, name and filename. An item whose type
                // equals the current type replaces _curType, so later code shares the list's
                // instance.
                for (int i = 0; i < jsonData.Count; i++)
                {
                    JsonData itemData = jsonData[i];
                    LanuageItem item = new LanuageItem();
                    CParseJsonData.getJsonData(itemData, "type", out item.type);
                    CParseJsonData.getJsonData(itemData, "name", out item.name);
                    CParseJsonData.getJsonData(itemData, "filename", out item.filename);

                    _languageList.Add(item);
                    if (_curType.type == item.type)
                        _curType = item;
                }

                jsonData.Clear();
                return true;
            }
            catch (Exception e)
            {
                QWDebug.Error("initLanguageList Exception: " + e.Message);
                return false;
            }
            finally
            {
                // Runs on both success and failure, releasing the list asset.
                ResourceManager.Instance.unloadResource(resName);
            }

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool switchLanguage(LanuageItem item)
        {
            if (item == null)
                return false;

            // The item is saved and made current before its file loads. If the file is missing, it
            // stays current with an empty table and the method returns false.
            item.save();
            _curType = item;
            _dictLang.Clear();

            //获取数据
            string fileName = PathTool.Combine(_languagePath, item.filename);
            TextAsset asset = ResourceManager.Instance.getResource<TextAsset>(fileName);
            if (asset == null)
                return false;

            // The file is a JSON array of pairs, e.g. [["1044","text"]]: element 0 is the key and
            // element 1 the text.
            JsonData data = JsonMapper.ToObject(asset.text);
            for (int i = 0; i < data.Count; ++i)
            {
                addItem(data[i][0].ToString(), data[i][1].ToString());
            }


            data.Clear();
            ResourceManager.Instance.unloadResource(fileName);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addItem(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
                return;

            // Keys are trimmed and must parse as integers; others are dropped. A repeated key
            // overwrites the earlier text and logs a warning only when debug is enabled.
            key = key.Trim();

            int numKey;
            if (int.TryParse(key, out numKey))
            {
                if (Singleton<ClientInfo>.Instance.enableDebug && _dictLang.ContainsKey(numKey))
                {
                    Debug.LogWarning(string.Format("language key {0} already exists!", key));
                }

                _dictLang[numKey] = value;
            }
        }






        [MethodImpl(MethodImplOptions.NoInlining)]
        static public string getValueEx(int key)
        {
            return Instance.getString(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static public string getValueEx(uint key)
        {
            // The unchecked cast wraps large values, e.g. 4294967295 becomes key -1.
            return getValueEx((int)key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static public string getValueEx(string key)
        {
            return Instance.getString(key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetKey(string value)
        {
            // Linear search of the server-text cache only; returns the first key whose value
            // matches, or null.
            foreach (var item in stringDict)
            {
                if (item.Value.Equals(value))
                    return item.Key;
            }

            return null;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        static public void getValue(string key, LanguageFunc func)
        {
            Instance.getString(key, func);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static public void getValue(int key, LanguageFunc func)
        {
            // The int becomes its decimal string, so both overloads share the same cache and queue
            // keys.
            Instance.getString(key.ToString(), func);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Sprite getSprite(string sourceName, Action cb = null)
        {
            Sprite sprite;
            // The first request for a name loads and caches it. A null result is cached too, so
            // later calls return null without reloading.
            if (!_dicSprite.TryGetValue(sourceName, out sprite))
            {
                sprite = loadSprite(sprite, sourceName);
                _dicSprite.Add(sourceName, sprite);
            }

            if (cb.IsNullOrDestroyed())
                return sprite;
            cb();
            return sprite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Sprite loadSprite(Sprite sprite, string sourceName)
        {
            // The path is Atlas_MultiLanguage/<folder>/<name>, with the folder taken from the
            // language current at load time.
            string path = string.Format("Atlas_MultiLanguage/{0}/{1}", getFolderByType(_curType.type), sourceName);
            sprite = ResourceManager.Instance.getResource<Sprite>(path);
            return sprite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string getFolderByType(int type)
        {
            string folder;
            // Type 2 maps to En_eu; 0, 1 and every other value map to Zh_cn.
            switch (type)
            {
                case 0:
                    folder = "Zh_cn";
                    break;
                case 1:
                    folder = "Zh_cn";
                    break;
                case 2:
                    folder = "En_eu";
                    break;
                default:
                    folder = "Zh_cn";
                    break;
            }
            return folder;
        }




        private Dictionary<string, string> stringDict = new Dictionary<string, string>();
        /// <summary>
        /// Callbacks waiting for a server reply, combined per key into one delegate.
        /// </summary>
        private Dictionary<string, LanguageFunc> stringFuncDict = new Dictionary<string, LanguageFunc>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getString(string key, LanguageFunc func)
        {
            if (stringDict.ContainsKey(key))
            {
                if (func != null)
                    func(stringDict[key]);
                return;
            }

            uint id;
            // A key that is not an unsigned integer is ignored, and its callback never runs.
            if (!uint.TryParse(key, out id))
                return;

            // Every call adds its callback and sends a request, even while one is pending for the
            // key. The first reply runs all combined callbacks.
            if (!stringFuncDict.ContainsKey(key))
                stringFuncDict[key] = func;
            else
                stringFuncDict[key] += func;
            QWPacket.ReqLanguageString.sendReq(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onRecvLanguageString(int id, object param)
        {
            // The key is rebuilt as a decimal string so it matches the keys getString stored.
            protoLanguageRespone msg = param as protoLanguageRespone;
            string key = msg.languageId.ToString();

            string value = msg.value;

            if (stringFuncDict.ContainsKey(key))
            {
                LanguageFunc func;

                func = stringFuncDict[key];

                if (func != null)
                    func(value);

                // Removing the entry after invoking it lets the next request start a new queue.
                // The value is cached even when nothing was waiting.
                stringFuncDict.Remove(key);
            }

            stringDict[key] = value;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRecvUpdateLanguage(int id, object param)
        {
            // An update notice drops cached server text so later requests fetch it again; pending
            // callbacks stay queued.
            stringDict.Clear();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLogin()
        {
            base.OnLogin();
            // Cached server text is discarded on each login.
            stringDict.Clear();
        }
    }


}
