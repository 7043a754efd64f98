using System;

public static class StringTools
{
    public static string setLangKey(this String obj, int code)
    {
        // A string can't change in place, so the localized text is returned, as setRGB returns its
        // result.
        return QWLib.LanguageManager.getValueEx(code);
    }

    public static string setRGB(this string obj, string rgb)
    {
        // rgb must be hex digits without "#", because the format adds the "#" itself.
        return string.Format("<color=#{1}>{0}</color>", obj, rgb);
    }

    public static string setRGB(this string obj, UnityEngine.Color color)
    {
        return string.Format("<color=#{1}>{0}</color>", obj, color.toHex16());
    }

}
