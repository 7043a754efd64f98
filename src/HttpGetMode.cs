/*
 * Builds a GET request URL. The constructor stores the base address plus path, AddParam and
 * AddCommonParam fill a name-to-value map, and GetUrl appends that map as a query string,
 * optionally adding an MD5 sign parameter first. A later AddParam with the same name overwrites
 * the earlier value. The sign is computed from the values already stored, so parameters must be
 * added before GetUrl is called. GetUrl appends to the same builder the constructor filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QWLib;
using QWData;
using UnityEngine;

/// <summary>
/// 通用GET请求模式
/// </summary>
public class HttpGetMode {
    /// <summary>
    /// Holds the base address and path; MakeUrl appends the query string directly to this builder.
    /// </summary>
    private StringBuilder _httpUrl;
    private Dictionary<string, string> _paramList;

    /// <summary>
    ///     url: address the query string is appended to (empty gives just the query); path is added after it
    /// </summary>
    public HttpGetMode(string url, string path = "")
    {
        _httpUrl = new StringBuilder(url + path);
        _paramList = new Dictionary<string, string>();
    }

    /// <summary>
    ///     添加通用url参数
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddCommonParam()
    {
        // Fills the parameters sent with each request from the user, client, language and config
        // singletons; version and game_version both take verCode, and ui_type falls back to 1 when
        // the config has no UIType.
        AddParam("uin", DataModule<DataUser>.Instance.uin.ToString());
        AddParam("source", Singleton<ClientInfo>.Instance.source.ToString());
        AddParam("channel", Singleton<ClientInfo>.Instance.channel);
        AddParam("version", Singleton<ClientInfo>.Instance.verCode.ToString());
        AddParam("language", LanguageManager.Instance.getCurLangType().type.ToString());
        AddParam("game_version", Singleton<ClientInfo>.Instance.verCode.ToString());
        AddParam("ui_type", ConfigManager.Instance.getInt("UIType", 1).ToString());
    }

    /// <summary>
    ///     添加参数(url编码)
    /// </summary>
    /// <param param="name"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void AddParam(string name, string param, bool encode = true)
    {
        if (_httpUrl != null)
        {
            // A parameter without a name is dropped silently, while a null value is kept and sent
            // as an empty value.
            if (name.IsNullOrEmpty())
            {
                return;
            }
            if (param == null)
            {
                param = string.Empty;
            }
            if (encode)
            {
                // Values are escaped before they are stored, so MakeSign hashes the escaped form
                // rather than the raw text; the indexer lets a repeated name replace the earlier
                // value.
                _paramList[name] = WWW.EscapeURL(param);
            }
            else
            {
                _paramList[name] = param;
            }
        }
    }

    /// <summary>
    ///     获取拼接后的URL
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string GetUrl( bool bSign = false )
    {
        string url = MakeUrl( bSign );
        QWDebug.Debug("url={0}", url);
        return url;
    }

    /// <summary>
    ///     拼接URL
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private string MakeUrl( bool bSign )
    {
        // A sign added by hand is kept and only logged, even when bSign is true, so it is not
        // recomputed.
        if ( _paramList.ContainsKey( "sign" ) )
        {
            QWDebug.Error( "参数已存在sign签名: " + _paramList["sign"] );
        }
        else if ( bSign )
        {
            _paramList[ "sign" ] = MakeSign();
        }

        int index = 0;
        foreach ( var item in _paramList )
        {
            if ( index == 0 )
            {
                _httpUrl.Append( "?" );
            }
            else
            {
                _httpUrl.Append( "&" );
            }
            _httpUrl.Append( item.Key );
            _httpUrl.Append( "=" );
            _httpUrl.Append( item.Value );
            index++;
        }
        return _httpUrl.ToString();
    }

    /// <summary>
    ///     参数进行签名
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private string MakeSign()
    {
        // The hash input is the fixed key, then the access token when uin is nonzero, then every
        // value except sign in ordinal key order, all joined with no separators; the MD5 of that
        // string becomes the sign.
        StringBuilder builder = new StringBuilder();
        //这里的密码是和后台约定的password
        builder.Append( "YOUR_SIGN_KEY" );
        if( DataModule<DataUser>.Instance.uin != 0 )
        {
            builder.Append( DataModule<DataUser>.Instance.AccessToken );
        }
        Dictionary<string, string> newDictionary = AsciiDictionary( _paramList );
        foreach ( KeyValuePair<string, string> keyValuePair in newDictionary )
        {
            if ( keyValuePair.Key.Equals( "sign" ) )
                continue;
            builder.Append( keyValuePair.Value );
        }
        return Utility.GetMD5( builder.ToString() );
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Dictionary<string, string> AsciiDictionary( Dictionary<string, string> sArray )
    {
        // Copies the map by inserting keys in ordinal order, which puts uppercase before lowercase
        // and, for instance, "ui_type" before "uin" because '_' sorts below 'n'; MakeSign
        // enumerates this copy to get its value order.
        var newDictionary = new Dictionary<string, string>();
        var keyArray = sArray.Keys.ToArray();
        Array.Sort( keyArray, string.CompareOrdinal );
        foreach ( string sortKey in keyArray )
        {
            string value = sArray[ sortKey ];
            newDictionary.Add( sortKey, value );
        }
        return newDictionary;
    }
}
