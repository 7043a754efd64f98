/*
 * Hands this panel's logo and background images to LogoManager when the view initialises. It shows
 * the Debug child only when client debug is enabled, and reads the saved curLanguage setting to
 * pick a language folder for sprite paths. onAwake must run before OnInitView, because the logo
 * Image it looks up is the one passed to LogoManager.
 */
using UnityEngine;
using QWLib;
using static QWLib.Utility;
using UnityEngine.UI;

public class LogoBackgroudPanel : QWMonoBehaviour
{
    GameObject _goDebug;
    Image _imgLogo;

    private int _type;

    protected override void onAwake()
    {
        base.onAwake();
        _imgLogo = UITools.findChild<Image>(transform, "Logo/Logo");
    }

    protected override void OnInitView()
    {
        base.OnInitView();

        LogoManager.Instance.SetLogoImage(_imgLogo);
        LogoManager.Instance.SetBackImage(_transform.FindChild<Image>("backgroud"));

        _goDebug = _transform.FindChildObj("Debug");
        if (!_goDebug.IsNullOrDestroyed())
        {
            _goDebug.SetActive(false);
            _goDebug.SetActive(Singleton<ClientInfo>.Instance.enableDebug);
        }

        // Falls back to -1 when no curLanguage value is stored, and getFolderByType maps that to
        // Zh_cn.
        _type = QWLib.Utility.SettingTool.ReadInt("curLanguage", -1);
    }


    private Sprite loadSprite(Sprite sprite, string sourceName)
    {
        string path = string.Format("Atlas_MultiLanguage/{0}/{1}", getFolderByType(_type), sourceName);
        sprite = ResourceManager.Instance.getResource<Sprite>(path);
        return sprite;
    }

    /// <summary>
    /// Only type 2 yields En_eu; 0, 1 and every other value, including -1, yield Zh_cn. So _type 2
    /// with sourceName "btn" builds Atlas_MultiLanguage/En_eu/btn.
    /// </summary>
    private string getFolderByType(int type)
    {
        var result = "Zh_cn";
        switch (type)
        {
            case 0:
                result = "Zh_cn";
                break;
            case 1:
                result = "Zh_cn";
                break;
            case 2:
                result = "En_eu";
                break;
            default:
                result = "Zh_cn";
                break;
        }

        return result;
    }
}
