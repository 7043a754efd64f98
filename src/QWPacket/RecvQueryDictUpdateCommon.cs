/*
 * Parses the dict-update reply and routes each entry's trimmed URL by its type value. Values up to
 * 3000 go to DataRule's theme table, 3001 to 6000 go to its rule table, and exactly 10000 sets
 * DataAdNotify's background URL and content. Any other value is dropped.
 */
using QWLib;
using QWData;

namespace QWPacket
{
    public class RecvQueryDictUpdateCommon : RecvMsgBase
    {
        public RecvQueryDictUpdateCommon()
        { }

        protected override bool OnRecv()
        {
            var proto = new FishStructs.protoQueryDictUpdateUiResponse(msgdata);

            // A reply without ui_info leaves every table and the saved theme URL untouched.
            if (null == proto.ui_info)
                return true;

            // Clears the saved Type_Theme URL before the loop; below, only a theme type whose
            // value is 0 is saved again.
            DataModule<DataRule>.Instance.SetThemeCacheUrl(ThemeType.Type_Theme, string.Empty);

            for (int i = 0; i < proto.ui_info.Count; i++)
            {
                var info = proto.ui_info[i];
                var url = info.url.Trim();
                if (info.type <= 3000)
                {
                    //主题类型
                    var themeType = (ThemeType) (int)info.type;
                    DataModule<DataRule>.Instance.ThemeTypeList[themeType] = url;
                    // Other theme types, such as value 5, live only in ThemeTypeList and are not
                    // saved.
                    if ((int) themeType == 0)
                    {
                        DataModule<DataRule>.Instance.SetThemeCacheUrl(themeType, url);
                    }
                }
                else if (info.type <= 6000)
                {
                    var ruleType = (RuleType) (int) info.type;
                    DataModule<DataRule>.Instance.RuleList[ruleType] = url;
                }
                else if (info.type == 10000)
                {
                    DataModule<DataAdNotify>.Instance.bgUrl = url;
                    DataModule<DataAdNotify>.Instance.SetContent(info.action, info.content);
                }
            }
            return true;
        }
    }
}
