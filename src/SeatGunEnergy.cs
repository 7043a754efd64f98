/*
 * Seat gun that always loads the fixed "Gun_6" resource and gun config 69, whatever the base
 * passes in, and shows a countdown of whole seconds left. onInit finds the "gun/Number" text under
 * the loaded gun and turns it for the top seats. It then records the start time and schedules
 * freshText every 0.4 seconds until Clear cancels it.
 */
using System;
using LanvoVex;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0618
#pragma warning disable 0219
#pragma warning disable 0108

public class SeatGunEnergy : SeatGunBase
{

    private Text timeText;
    private DateTime startTime;

    protected override void onAwake()
    {
        // The flag is set before the base awake runs, so anything there already reads false.
        isNormalGun = false;
        base.onAwake();
    }

    protected override void onInit()
    {
        timeText = UITools.findChild<Text>(_curGun.transform, "gun/Number");

        switch (curUser.seat)
        {
            case UserSeat.leftTop:
            case UserSeat.rightTop:
                {
                    // Negating x and y turns the text by 180 degrees for the two top seats; other
                    // seats keep their scale.
                    timeText.transform.localScale = new Vector3(-1, -1, 1);
                    break;
                }
        }
        startTime = DateTime.Now;
        InvokeRepeating("freshText", 0f, 0.4f);
    }

    protected override string loadGunResPath(string gunResPath)
    {
        return string.Format("GameScene/Guns/{0}/{0}", "Gun_6");
    }

    protected override string loadGunResName(string gunResPath)
    {
        return "Gun_6";
    }

    protected override void setCurGunConfig(tDictGun gunConfig)
    {
        // The config passed in is replaced, so this gun always uses the entry with id 69.
        gunConfig = DictManager.Instance.getConfigById<tDictGun>(tDictGun.ItemDefine.Gun_ID, 69u);
        base.setCurGunConfig(gunConfig);
    }

    private void freshText()
    {
        TimeSpan curDuration = DateTime.Now - startTime;
        // With duration 30 and 12.7 seconds elapsed, 17.3 truncates to 17. Once left drops below
        // zero the text keeps its last value.
        int left = (int)(duration - curDuration.TotalSeconds);
        if (left < 0)
        {
            return;
        }
        timeText.text = string.Format("{0}", left);
    }

    public override void Clear()
    {
        base.Clear();
        if (IsInvoking())
        {
            CancelInvoke();
        }
    }
}
