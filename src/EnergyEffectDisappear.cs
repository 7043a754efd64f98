/*
 * Places the effect at a seat's gun point, shrinks it to a fixed scale and turns it about z to
 * match the gun's direction.
 */
using UnityEngine;
using DG.Tweening;

public class EnergyEffectDisappear : BaseEffect
{

    protected override void onAwake()
    {

    }

    public override void play(ISeatInfo seatInfo)
    {

        float scale = 0f;
        Vector3 gunAngle = Vector3.zero, endAngle = Vector3.zero;

        base.play(seatInfo);
        base.transform.position = seatInfo.gunPoint;

        // 100 / 7200 is about 0.0139 on every axis.
        scale = 100f / 7200f;
        base.transform.localScale = new Vector3(scale, scale, scale);

        gunAngle = seatInfo.theGun.getDirect();
        // The current x and y angles are kept; only z is replaced.
        endAngle = transform.localEulerAngles;
        endAngle.z = GlobalTool.angle(gunAngle);
        // A zero-duration tween applies the angle at once.
        transform.DORotate(endAngle, 0);
    }

}
