/// <summary>
/// Wraps PlayerPrefs with a guard that turns a null or empty key into a no-op: writes and deletes
/// report false, and reads return the caller's default. Values are stored in a slot chosen by their
/// runtime type, and each reader returns the default with a warning when the key is absent. A value
/// should therefore be read back with the reader that matches the type it was saved as.
/// </summary>
public class SettingTool
{
    /// <summary>
    /// 设置key-value
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value">如果不是（int或者float或者string类型）就会调用 .ToString方法</param>
    /// <returns></returns>
    public static bool save( string key , object value )
    {
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        if ( value is int )
        {
            // int and uint both go to the int slot; Convert.ToInt32 throws OverflowException for a
            // uint above int.MaxValue, such as 3000000000.
            UnityEngine.PlayerPrefs.SetInt( key , System.Convert.ToInt32( value ) );
        }
        else if ( value is uint )
        {
            UnityEngine.PlayerPrefs.SetInt( key , System.Convert.ToInt32( value ) );
        }
        else if ( value is float )
        {
            UnityEngine.PlayerPrefs.SetFloat( key , System.Convert.ToSingle( value ) );
        }
        else
        {
            // Every other type, including double, long and bool, is stored in its string form;
            // Convert.ToString turns a null value into an empty string.
            UnityEngine.PlayerPrefs.SetString( key , System.Convert.ToString( value ) );
        }
        return true;
    }

    /// <summary>
    /// 获取一个int
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultVlue"></param>
    /// <returns></returns>
    public static int readInt( string key , int defaultVlue = 0 )
    {
        if (string.IsNullOrEmpty(key))
        {
            return defaultVlue;
        }

        // HasKey is checked first so that a missing key can be logged as a warning before the
        // default is returned.
        if ( UnityEngine.PlayerPrefs.HasKey( key ) )
            return UnityEngine.PlayerPrefs.GetInt( key , defaultVlue );

        UnityEngine.Debug.LogWarning( string.Format( "key {0} no existe!" , key ) );
        return defaultVlue;
    }

    /// <summary>
    /// 获取一个float
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultVlue"></param>
    /// <returns></returns>
    public static float readFloat( string key , float defaultVlue = 0 )
    {
        if (string.IsNullOrEmpty(key))
        {
            return defaultVlue;
        }

        if ( UnityEngine.PlayerPrefs.HasKey( key ) )
            return UnityEngine.PlayerPrefs.GetFloat( key , defaultVlue );

        UnityEngine.Debug.LogWarning( string.Format( "key {0} no existe!" , key ) );
        return defaultVlue;
    }

    /// <summary>
    /// 获取一个string
    /// </summary>
    /// <param name="key"></param>
    /// <param name="defaultVlue"></param>
    /// <returns></returns>
    public static string readString( string key , string defaultVlue = "" )
    {
        if (string.IsNullOrEmpty(key))
        {
            return defaultVlue;
        }

        if ( UnityEngine.PlayerPrefs.HasKey( key ) )
            return UnityEngine.PlayerPrefs.GetString( key , defaultVlue );

        UnityEngine.Debug.LogWarning( string.Format( "key {0} no existe!" , key ) );

        return defaultVlue;
    }

    /// <summary>
    /// 删除一个值
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool deleteKey( string key )
    {
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }

        // The return value tells whether a key existed and was removed, not merely that the call
        // ran.
        if ( UnityEngine.PlayerPrefs.HasKey( key ) )
        {
            UnityEngine.PlayerPrefs.DeleteKey( key );
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否包含key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool hasKey(string key)
    {
        if ( string.IsNullOrEmpty( key ) )
        {
            return false;
        }

        return UnityEngine.PlayerPrefs.HasKey( key );
    }

    /// <summary>
    /// 清除所有数据
    /// </summary>
    public static void clear()
    {
        // Removes every PlayerPrefs entry, including keys that were not written through save.
        UnityEngine.PlayerPrefs.DeleteAll();
    }
}
