/*
 * Image that loads a theme picture from a URL. This happens at Start in play mode when enableTheme
 * is set, or whenever SetThemeName is called. The URL is the base path for themeType joined with
 * themeName and loaded through ImageEx.SetCdnImage. If the base path is empty and enableCache is
 * on, a cached path for the same theme type is tried instead. BASE themes also require the THEME
 * switch.
 */
using QWLib;
using QWData;
using UnityEngine;
using UnityEngine.UI;

public class QWThemeImage : Image
{
    [SerializeField]
    public bool enableTheme;
    [SerializeField]
    public bool enableCache;
    [SerializeField]
    public ThemeType themeType;
    [SerializeField]
    public string themeName;

    protected override void Awake()
    {       
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        if(Application.isPlaying && this.enableTheme)
        {
            SetThemeImage();
        }
    }

    private void SetThemeImage()
    {
        if(!this.enableTheme)
        {
            return;
        }

        // A BASE theme loads only when the THEME switch reports on.
        if(themeType == ThemeType.BASE && !DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.THEME, false))
        {
            return;
        }

        string path = DataModule<DataRule>.Instance.GetUrlByThemeBase(themeType);
        if(this.enableCache && Extension.IsNullOrEmpty(path))
        {
            path = DataModule<DataRule>.Instance.GetThemeCacheUrl(themeType);
        }

        // Stops if neither the base nor the cached lookup gave a path.
        if(Extension.IsNullOrEmpty(path))
        {
            return;
        }

        if(Extension.IsNullOrEmpty(themeName))
        {
            return;
        }

        // Joins with exactly one slash, so a base ending in "/" is not doubled.
        if (path.EndsWith("/"))
        {
            path += themeName;
        }
        else
        {
            path = path + "/" + themeName;
        }

        // BASE and the other theme types differ only in the fourth argument.
        if(themeType == ThemeType.BASE)
        {
            ImageEx.SetCdnImage(this, path, true, false, null);
        }
        else
        {
            ImageEx.SetCdnImage(this, path, true, true, null);
        }
    }

    /// <summary>
    /// Stores the name and reloads at once, even outside play mode. It still does nothing while
    /// enableTheme is off.
    /// </summary>
    public void SetThemeName(string themeName)
    {
        this.themeName = themeName;
        SetThemeImage();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
