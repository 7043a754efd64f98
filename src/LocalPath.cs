/*
 * Resolves and caches the directory paths used for game resources: read-only locations inside the
 * packaged app, and writable cache folders under Unity's persistent data path. Each property
 * builds its path on first read, stores it in a backing field and returns the stored value
 * afterward. The writable ones also try to create their directory. The derived properties read
 * StreamingAssetsPath or CachePath rather than the fields, so any property can be read first and
 * its base path is filled in on demand.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using ValbeRo;
using System.Runtime.CompilerServices;
using System.IO;

/// <summary>
/// 本地文件路径.
/// 单例
/// </summary>
public class LocalPath : QWLib.Singleton<LocalPath>
{
    /// <summary>
    /// 缓存目录 - CDN下载文件
    /// </summary>
    public const string CONST_CACHE_CDN = "cdncache";

    /// <summary>
    /// ab包路径
    /// </summary>
    public const string CONST_ASSETBUNDLE = "AssetBundle";

    /// <summary>
    /// 包体内原始资源文件路径
    /// </summary>
    private string _assetPath;

    /// <summary>
    /// ab包路径
    /// </summary>
    private string _assetBundlePath;

	/// <summary>
	/// Cahce地址 读写权限 (未加 "file://" 绝对路径)
	/// </summary>
    private string _cachePath;
	
    /// <summary>
    /// 根目录-CDN下载文件
    /// </summary>
    private string _cacheCDNPath;

    /// <summary>
    /// AssetBundle路径
    /// </summary>
    private string _cacheAssetBundlePath;

    /// <summary>
    /// 初始化
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 只读 - 资源内StreamingAssets
    /// </summary>
    public string StreamingAssetsPath
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        get
        {
            //  StreamingAssets (jar路径 只读) 
            if (_assetPath.IsNullOrEmpty())
            {
            // Builds the Android APK form of the streaming assets location, with dataPath as the
            // archive and files under its assets folder. This is a jar: URL rather than a plain
            // file path, and no directory is created for it.
            _assetPath = "jar:file://" + Application.dataPath + "!/assets/";
        }
            return _assetPath;
        }
    }
    
    /// <summary>
    /// 只读 - 资源内AssetBundle
    /// </summary>
    public string AssetBundlePath
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        get
        {
            //  StreamingAssets (jar路径 只读) 
            if (_assetBundlePath.IsNullOrEmpty())
            {
                // Appends the AssetBundle folder to the streaming assets URL. No existence check
                // or creation is done, since the location lies inside the package.
                _assetBundlePath = PathTool.Combine(StreamingAssetsPath, CONST_ASSETBUNDLE);
            }
            return _assetBundlePath;
        }
    }

    /// <summary>
    /// 读写 - 本地缓存根目录
    /// </summary>
    public string CachePath
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        get
        {
            if (_cachePath.IsNullOrEmpty())
            {
                // The path is cached before the directory check. If creation throws, the error is
                // only logged, and the same path is still returned on this and every later read
                // with no retry.
                _cachePath = Application.persistentDataPath;
                try
                {
                    //确保目录存在
                    if (!Directory.Exists(_cachePath))
                    {
                        Directory.CreateDirectory(_cachePath);
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex);
                }
            }

            return _cachePath;
        }
    }

    /// <summary>
    /// 读写 - 本地文件CDN路径
    /// </summary>
    public string CacheCDNPath
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        get
        {
            if (_cacheCDNPath.IsNullOrEmpty())
            {
                // Going through CachePath rather than _cachePath fills in the root path if it has
                // not been read yet.
                _cacheCDNPath = PathTool.Combine(CachePath, CONST_CACHE_CDN);
                try
                {
                    //确保目录存在
                    if (!Directory.Exists(_cacheCDNPath))
                    {
                        Directory.CreateDirectory(_cacheCDNPath);
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex);
                }
            }

            return _cacheCDNPath;
        }
    }

    /// <summary>
    /// 读写 - 本地文件AssetBundle路径
    /// </summary>
    public string CacheAssetBundlePath
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        get
        {
            if (_cacheAssetBundlePath.IsNullOrEmpty())
            {
                // Follows the same pattern as the CDN folder: the path is combined lazily with the
                // cache root, the folder is created if absent, and failures are logged while the
                // path is kept.
                _cacheAssetBundlePath = PathTool.Combine(CachePath, CONST_ASSETBUNDLE);
                try
                {
                    //确保目录存在
                    if (!Directory.Exists(_cacheAssetBundlePath))
                    {
                        Directory.CreateDirectory(_cacheAssetBundlePath);
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex);
                }
            }

            return _cacheAssetBundlePath;
        }
    }
}
