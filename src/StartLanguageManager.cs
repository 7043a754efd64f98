/*
 * Holds a few startup strings keyed by number, filled once in Init for the set chosen by
 * _languageType and read through the static GetString.
 */
using UnityEngine;
using System.Collections.Generic;
using QWLib;
using QWData;

public class StartLanguageManager : Singleton<StartLanguageManager>
{
    private int _languageType;
    Dictionary<int, string> _languageDict = new Dictionary<int, string>();

    protected override void Init()
    {
        base.Init();
        LoadLanguage();
    }

    private void LoadLanguage()
    {
        // As declared, _languageType starts at 0, so the first set is loaded; any type other than
        // 0, 1 or 3 leaves the dictionary empty.
        if (_languageType == 0)
        {
            // Add throws on a key that is already present, so LoadLanguage may run only once per
            // instance.
            _languageDict.Add(171030007, "下载完成，加载中...");
            _languageDict.Add(171030008, "资源下载 ({0}/{1}");
            _languageDict.Add(171030009, "版本检测...");
        }
        else if (_languageType == 1)
        {
            _languageDict.Add(171030007, "下載完成，載入中...");
            _languageDict.Add(171030008, "資源下載 ({0}/{1})");
            _languageDict.Add(171030009, "版本检测...");
        }
        else if (_languageType == 3)
        {
            _languageDict.Add(171030007, "Đang tải…");
            _languageDict.Add(171030008, "Tải tài nguyên ({0}/{1})");
            _languageDict.Add(171030009, "Kiểm tra phiên bản...");
        }
    }

    public string GetValue(int key)
    {
        if (_languageDict.ContainsKey(key))
        {
            return _languageDict[key];
        }

        // A missing key, which is every key when the dictionary is empty, returns an empty string
        // rather than throwing.
        return string.Empty;
    }

    public static string GetString(int languageKey)
    {
        return StartLanguageManager.Instance.GetValue(languageKey);
    }
}
