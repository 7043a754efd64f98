using System;

public static class StringTools
{
    public static void setLangKey(this String obj, int code)
    {
        // Only the local parameter is reassigned, so the caller's string never changes.
        obj = QWLib.LanguageManager.getValueEx(code);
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
