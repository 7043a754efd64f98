/*
 * Shows the effect at a start point, waits two seconds, moves it to the target over one second,
 * then hides it.
 */
using UnityEngine;
using DG.Tweening;

public class EnergyEffectAppear : BaseEffect
{

    protected override void onAwake()
    {
        base.onAwake();
    }

    public override void play(Vector3 from, Vector3 to, object parm = null)
    {
        base.gameObject.SetActive(true);
        base.gameObject.transform.position = from;
        Sequence seq = DOTween.Sequence();
        // The two-second wait is placed before the move.
        seq.PrependInterval(2);
        seq.Append(base.transform.DOMove(to, 1));
        seq.OnComplete(hide);
    }

}
