/*
 * Window with no logic of its own; each override only calls its base method, so WindowBase
 * supplies all behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using QWLib;

public class BoCakeRuleWindow : WindowBase
{
    public BoCakeRuleWindow()
    {
    }

    protected override void OnInitView()
    {
        base.OnInitView();
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
    }

    protected override void onStart()
    {
        base.onStart();
    }
}
