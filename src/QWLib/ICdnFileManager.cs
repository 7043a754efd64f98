/*
 * Download entry points for CDN content: images loaded straight into Image or RawImage components,
 * textures, text files, asset bundles, generic files, binaries checked after each download, and
 * zip archives unpacked to a folder. Each call returns a bool and most take an OnDownCdnFile
 * callback. The text, bundle, generic, binary and zip downloads have a default timeOut of 30.
 */
using QWData;
using UnityEngine.UI;

namespace QWLib {
    /// <summary>
    /// Caching is on by default for image and texture downloads, must be passed explicitly for
    /// asset bundles, generic files and binaries, and is not a parameter at all for text and zip
    /// downloads.
    /// </summary>
    public interface ICdnFileManager {
        //通用方式下载cdn 图片
        bool DownImage(Image image, string url, bool useCache = true, bool defaultImage = true, OnDownCdnFile callBack = null);

        //通用方式下载cdn 图片
        bool DownRawImage(RawImage image, string url, bool useCache = true);

        // 获取或下载纹理
        bool DownTexture(string url, string filePath, OnDownCdnFile callBackFunc = null, bool useCache = true);

        // 获取或下载纹理
        bool DownTexture(string url, OnDownCdnFile callBackFunc = null, bool useCache = true);

        // 下载Txt 文件
        bool DownTxtFile(string url, string filePath, OnDownCdnFile callBackFunc, uint timeOut = 30);

        // 获取或下载assetbundle文件
        bool DownAssetBundle(string url, string filePath, bool useCache, OnDownCdnFile callBackFunc, uint timeOut = 30);

        //通常的下载文件
        bool DownloadFile(string url, bool bUseCache, OnDownCdnFile callBackFunc, uint timeOut = 30);

        // 下载一个二进制文件，每次下载完成后核对校验
        bool DownBinaryFile(string url, string saveFilePath, bool useCache, OnDownCdnFile callBackFunc, OnHttpProgressCallback callProgress = null, uint timeOut = 30);

        //下载文件并解压
        bool DownZipFile(string url, string saveFilePath, string unzipPath, OnDownCdnFile callBackFunc, uint timeOut = 30);
    }
}
