using UnityEngine;
using QWLib;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using QWData;

public class LogoPanel : QWMonoBehaviour
{
    GameObject _warning;
    Text _version;

    void Awake()
    {
        _warning = _transform.FindChild("Warnning").gameObject;
        _version = _warning.transform.FindChild<Text>("Version");
        _warning.SetActive(false);
    }



    public void showWarning()
    {
        // 拷贝信息
        string CopyRight = ConfigManager.Instance.getString("CopyRight").ToString();
        // The pattern matches the literal characters backslash r backslash n in the config text,
        // and Evaluator turns each match into a real line break.
        string temp = Regex.Replace(CopyRight, @"\\r\\n", Evaluator);
        _version.text = temp;

        _warning.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.VISION_SWITCH, false));
    }

    static string Evaluator(object m)
    {
        return "\r\n";
    }
}
