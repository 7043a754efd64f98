/*
 * Main panel for match rooms. Once the base start-up has run, it hides the recharge button.
 */
using Beebyte.Obfuscator;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class MatchGameMainPanel : BaseGameMainPanel
{
    public MatchGameMainPanel()
    {
        
    }
    protected override void onStart()
    {
        base.onStart();
        isMatchMode();
    }

    /// <summary> 竞技模式需要隐藏某些按钮</summary>
    private void isMatchMode()
    {
        _btnRecharge.gameObject.SetActive(false);
    }
}
