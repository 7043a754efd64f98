/*
 * Main panel for normal rooms, also used as the fallback. It adds nothing beyond the base view
 * setup.
 */
using QWLib;
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;
using QWData;

public class NormalGameMainPanel : BaseGameMainPanel
{
    public NormalGameMainPanel()
    {

    }
    protected override void OnInitView()
    {
        base.OnInitView();
    }
}
