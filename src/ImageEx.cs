/*
 * Extension methods that set sprites on Image, RawImage and SpriteRenderer components, either from
 * a named atlas loaded through AtlasManager or from a URL handed to CdnFileManager. setPic picks
 * the source from the sprite name, and SetHeadPic adds its own URL checks and a fallback atlas
 * sprite on top of setPic.
 */
using UnityEngine;
using UnityEngine.UI;
using ValbeRo;
using System.Runtime.CompilerServices;
using System;
using QWLib;

/// <summary>
/// Image的扩展方法
/// </summary>
public static class ImageEx
{
    /// <summary>
    /// 加载远程CDN文件
    /// </summary>
    /// <param name="image"></param>
    /// <param name="url"></param>
    /// <param name="callBack"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool SetCdnImage(this Image image, string url, bool useCache = true, bool defaultImage = true, OnDownCdnFile callBack = null)
    {
        // Passes the return value of DownImage straight through; useCache and defaultImage default
        // to true.
        return CdnFileManager.Instance.DownImage(image, url, useCache, defaultImage, callBack);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool SetCdnImage(this RawImage image, string url, bool useCache = true)
    {
        return CdnFileManager.Instance.DownRawImage(image, url, useCache);
    }
    //修改alpha值
    [MethodImpl(MethodImplOptions.NoInlining)]
    static float AlphaGetter(this object image)
    {
        return ((Graphic)image).color.a;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void AlphaSetter(this object image, float alpha)
    {
        // Color is a struct, so the copy is changed and then assigned back; changing the
        // property's result in place would not reach the Graphic.
        Color color = ((Graphic)image).color;
        color.a = alpha;
        ((Graphic)image).color = color;
    }
    /// <summary>
    /// 加载atlas(自动管理)
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool setPic(this Image image, string path, string sprite)
    {
        bool bFound = false;

        IAtlas Atlas;
        if (!sprite.StartsWith("http"))
        {
            Atlas = AtlasManager.Instance.LoadAtlas(path, false);

            if (Extension.IsNullOrDestroyed(Atlas))
            {
                return false;
            }

            Sprite sp = Atlas.getSprite(sprite, "png");
            // A missing sprite still calls Clear on the atlas before returning false, the same as
            // the success path below.
            if (sp == null)
            {
                Atlas.Clear();
                return false;
            }

            image.sprite = sp;

            bFound = true;
            Atlas.Clear();
        }
        else
        {
            bFound = SetCdnImage(image, sprite);
        }
        return bFound;
    }

    /// <summary>
    /// 加载atlas(自动管理)
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool setPic(this SpriteRenderer render, string path, string sprite)
    {
        bool bFound = false;

        IAtlas Atlas;
        // Unlike the Image overload, an "http" name skips the whole block and the method returns
        // false.
        if (!sprite.StartsWith("http"))
        {
            Atlas = AtlasManager.Instance.LoadAtlas(path, false);

            if (Extension.IsNullOrDestroyed(Atlas))
            {
                return false;
            }

            Sprite sp = Atlas.getSprite(sprite, "png");
            if (sp == null)
            {
                Atlas.Clear();
                return false;
            }

            render.sprite = sp;
            bFound = true;
            Atlas.Clear();
        }

        return bFound;
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetHeadPic(this Image image, string pic)
    {
        if (pic == null) pic = string.Empty;
        if (!Extension.IsNullOrEmpty(pic) && pic.Contains("http"))
        {
            // defaultImage is false here, while the setPic CDN path keeps the default of true.
            SetCdnImage(image, pic, true, false);
            return;
        }

        if (pic.Contains("file://"))
        {
            SetCdnImage(image, pic, true, false);
            return;
        }

        if (!image.setPic("Atlas/AccountInfo/AccountInfo", pic))
        {
            // If the named avatar is not in the atlas, a fallback sprite name from LanguageManager
            // is tried, and its result is ignored.
            image.setPic("Atlas/AccountInfo/AccountInfo", QWLib.LanguageManager.getValueEx(2133));
        }
    }

}
