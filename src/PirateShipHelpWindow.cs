/*
 * Declares a WindowBase subclass that adds no behavior of its own: its constructor is empty and
 * each override only calls the base implementation.
 */
using QWLib;
using UnityEngine;
using DG.Tweening;
using QWData;
using UnityEngine.UI;

public class PirateShipHelpWindow : WindowBase
{
    public PirateShipHelpWindow()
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
