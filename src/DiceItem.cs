/*
 * Shows one die image. Play sets the Run animation and makes Update swap in a random face and
 * variant every frame. SetRet then pins the sprite to the given face and stops the swapping, while
 * Stop only clears the animation flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using QWData;

public class DiceItem : QWMonoBehaviour
{
    Image _imgDice;
    private Animator _animator;
    private bool _needChangeRes;

    protected override void OnInitView()
    {
        base.OnInitView();
        _animator = _transform.GetComponent<Animator>();
        _imgDice = _transform.GetComponent<Image>();
    }

    public void SetRet(int ret)
    {
        ImageEx.setPic(_imgDice, "Atlas/BoCake/BoCake", "Dice" + ret+"_"+GetRandom()+".png");
        _needChangeRes = false;
    }

    public void Stop()
    {
        _animator.SetBool("Run", false);
    }
    public void Play()
    {
        _needChangeRes = true;
        _animator.SetBool("Run", true);
    }


    int GetRandom()
    {
        // Integer Range excludes its maximum, so variants run from 1 to 4, and faces in Update run
        // from 1 to 6.
        return UnityEngine.Random.Range(1, 5);
    }
    void Update()
    {
        if (_needChangeRes)
            ImageEx.setPic(_imgDice, "Atlas/BoCake/BoCake", "Dice" + UnityEngine.Random.Range(1, 7) + "_" + GetRandom() + ".png");
    }

}
