/*
 * Loads a JSON TextAsset through ResourceManager and parses it with LitJson. Each top-level entry
 * whose value holds exactly one element is copied into ConfigManager as a string, and the resource
 * is unloaded afterwards.
 */
using UnityEngine;
using LitJson;
using QWData;



namespace QWLib
{
    public class ReadJsonConfig
    {
        #region 读取json的方式
        public bool readConfig(string configFile)
        {
            TextAsset fileText = null;

            //从资源文件加载
            if (!configFile.IsNullOrDestroyed())
            {
                //不能直接使用移动平台读取，在移动平台Resources读取文件是只读的             
                fileText = ResourceManager.Instance.getResource<TextAsset>(configFile);

                if (fileText == null)
                {
                    return false;
                }
                else
                {
                    bool retcode = loadFile(fileText);
                    // Unloading happens after loadFile, once the text is no longer needed,
                    // whatever loadFile returned.
                    ResourceManager.Instance.unloadResource(configFile);

                    return retcode;
                }
            }
            return false;
        }

        private bool loadFile(TextAsset fileText)
        {
            JsonData all = null;

            if (fileText != null)
            {
                all = JsonMapper.ToObject(fileText.text);
            }
            else
            {
                return false;
            }

            foreach (string key in all.Keys)
            {
                JsonData v = all[key];
                // Only entries holding one element are copied. For example, {"Key":["abc"]} stores
                // "abc" under "key", while entries with zero or several elements are skipped.
                if (v.Count == 1)
                {
                    ConfigManager.Instance.setValue(key, v[0].ToString());
                }
            }

            // All values are copied as strings by this point, so the parsed tree can be cleared.
            all.Clear();

            return true;
        }
        #endregion
    }
}
