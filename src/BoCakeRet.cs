/*
 * Shows six dice results, either animated through a DiceRet component or as static images.
 * OnInitView caches the "Dice" and "DefDice" groups and the images DefDice/Dice1 to Dice6, with
 * the static group visible first. Play accepts only a six-entry array. It then hands the array and
 * callback to DiceRet, or sets each static sprite and runs the callback at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QWLib;
using DG.Tweening;

public class BoCakeRet : QWMonoBehaviour
{
    private GameObject _goDice;
    private GameObject _goDefDice;
    private DiceRet _diceRet;
    private List<Image> _defDices;

    protected override void OnInitView()
    {
        base.OnInitView();
        _goDice = _transform.FindChildObj("Dice");
        _goDefDice = _transform.FindChildObj("DefDice");
        _diceRet = _transform.FindChild<DiceRet>("Dice");
        _defDices = new List<Image>();
        for (int i = 0; i < 6; i++)
        {
            _defDices.Add(_transform.FindChild<Image>(Extension.Format("DefDice/Dice{0}", i + 1)));
        }

        _goDice.SetActive(false);
        _goDefDice.SetActive(true);
    }

    public void Play(int[] ret, bool needAnimator, Action stopAction = null)
    {
        if (ret.IsNullOrDestroyed() || ret.Length != 6)
        {
            QWDebug.Error("error dice ret");
            return;
        }

        // Exactly one group ends up active: needAnimator true shows the animated dice and hides
        // the static ones.
        _goDefDice.SetActive(!needAnimator);
        _goDice.SetActive(needAnimator);
        if (needAnimator)
        {
            _diceRet.Play(ret, stopAction);
        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                // Sprite name is the die value plus a random variant, e.g. ret[i]=3 and variant 2
                // gives "Dice3_2.png".
                _defDices[i].setPic("Atlas/BoCake/BoCake", Extension.Format("Dice{0}_{1}.png", ret[i], GetRandom()));
            }

            if (!stopAction.IsNullOrDestroyed())
            {
                stopAction();
            }
        }
    }

    private int GetRandom()
    {
        // Integer Range excludes the upper bound, so this yields 1 to 4.
        return UnityEngine.Random.Range(1, 5);
    }
}
