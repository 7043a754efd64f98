/*
 * Rewrites NGUI-style color markup "[code]text[-]" into rich-text "<color=#code>text</color>",
 * leaving the string unchanged when no complete tag is found or parsing throws.
 */
using System.Text;

public static class NGui2UGui
{
    /// <summary>
    /// Shared by every call and cleared at the start of each one.
    /// </summary>
    static StringBuilder sb = new StringBuilder();

    public static string ConvertColor(string strNgui)
    {
        string str = strNgui;
        try
        {
            string strTemp = strNgui;
            sb.Length = 0;
            while (true)
            {
                #region 非正规 颜色匹配
                // Each pass consumes one tag. For "a[ff0000]b[-]c", iFirst=1, iLast=8 and
                // iLast2=10, which gives "a" plus "<color=#ff0000>b</color>" and leaves "c"; the
                // next pass finds no tag and appends "c" as plain text.
                var iFirst = strTemp.IndexOf('[');
                var iLast = iFirst != -1 ? strTemp.IndexOf(']') : -1;
                var iLast2 = iLast != -1 ? strTemp.IndexOf("[-]") : -1;
                if (iLast2 == -1)
                {
                    if (sb.Length == 0)
                    {
                        str = strNgui;
                    }
                    else
                    {
                        sb.Append(strTemp);
                        str = sb.ToString();
                    }
                    break;
                }

                sb.Append(strTemp.Substring(0, iFirst));
                var code = strTemp.Substring(iFirst + 1, iLast - iFirst - 1);
                var colorValue = strTemp.Substring(iLast + 1, iLast2 - iLast - 1);
                sb.Append(StringTools.setRGB(colorValue, code));
                strTemp = strTemp.Substring(iLast2 + 3);
                #endregion
            }
        }
        catch (System.Exception ex)
        {
            // Markup in the wrong order, such as ']' before '[', makes Substring throw; the error
            // is logged and the original text is returned.
            UnityEngine.Debug.LogError(ex.Message);
            str = strNgui;
        }
        return str;
    }
}
