/*
 * Holds URLs keyed by rule type and by theme type, and saves one theme URL per theme type through
 * SettingTool so it lasts beyond the session. The tables are filled from outside through the
 * exposed dictionaries, as RecvQueryDictUpdateCommon does, and are read back with empty-string
 * defaults.
 */
using System.Collections.Generic;
using static QWLib.Utility;
using UnityEngine;

namespace QWData
{
    public class DataRule : DataModule<DataRule>
    {
        private Dictionary<RuleType, string> _ruleList = new Dictionary<RuleType, string>();

        private Dictionary<ThemeType,string> _themeTypeList = new Dictionary<ThemeType,string>();

        /// <summary>
        /// The getter returns the live dictionary, so callers add or overwrite entries in it
        /// directly.
        /// </summary>
        public Dictionary<RuleType, string> RuleList => _ruleList;

        public Dictionary<ThemeType,string> ThemeTypeList => _themeTypeList;

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// A type with no entry yields string.Empty rather than null.
        /// </summary>
        public string GetUrlByRuleType(RuleType type)
        {
            if (_ruleList.ContainsKey(type))
            {
                return _ruleList[type];
            }
            return string.Empty;
        }

        public string GetUrlByThemeBase(ThemeType type)
        {
            if (_themeTypeList.ContainsKey(type))
            {
                return _themeTypeList[type];
            }
            return string.Empty;
        }

        public void SetThemeCacheUrl(ThemeType type, string url)
        {
            QWLib.Utility.SettingTool.Save(GetThemeCacheKey(type),url);
        }

        public string GetThemeCacheUrl(ThemeType type)
        {
            return QWLib.Utility.SettingTool.ReadString(GetThemeCacheKey(type), string.Empty);
        }

        /// <summary>
        /// The key uses the enum's integer value, so a type whose value is 0 is stored under
        /// "ThemeCacheKey_0".
        /// </summary>
        private string GetThemeCacheKey(ThemeType type)
        {
            return $"ThemeCacheKey_{(int) type}";
        }
    }
}
