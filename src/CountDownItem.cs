/*
 * Shows a countdown in the child Text. Every half second it computes 120 minus the time passed
 * since the shoot manager's lastShootTime and writes the floored value into a localized string.
 * Once that value drops below zero, it stops repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using Beebyte.Obfuscator;

public class CountDownItem:MonoBehaviour
{
    private Text label;

    public CountDownItem()
    {
    }
    void Awake()
    {
        label = transform.GetComponentInChildren<Text>();
    }
    void Start()
    {
        InvokeRepeating("updateText", 0, 0.5f);
    }
    
    [SkipRename]
    private void updateText()
    {
        float time = 120 - QWLib.Utility.DateTimeTool.TimePassed(Singleton<GameShootManager, IGameShootManager>.Instance.lastShootTime);


        // Cancelling here ends the half-second ticks, and the label keeps the last text it was
        // given.
        if(time<0)
        {
            CancelInvoke("updateText");
            return;
        }
        label.text = getStr(time);
    }
    private string getStr(float time)
    {
        int hour = Mathf.Max(Mathf.FloorToInt(time), 0);

        string timeout = StringTools.setRGB(string.Format("{0}{1}", CountDownMgr.s_timeout, LanguageManager.getValueEx(2080)), "ff6f6f");
        string hournow = StringTools.setRGB(string.Format("{0}{1}", hour, LanguageManager.getValueEx(2080)), "ff6f6f");
        return string.Format(LanguageManager.getValueEx(11000106),timeout,hournow);
    }
}
