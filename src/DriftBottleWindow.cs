/*
 * Main drift bottle window. onStart requests the making conditions. When CONDITION_RESPONSE
 * arrives, the Make tab is hidden if the user's total recharge or VIP level is below the required
 * value.
 */
using UnityEngine;
using QWLib;
using QWData;

public class DriftBottleWindow : WindowBase
{
    private QWUIToggle _togMake;
    private QWUIToggle _togRecord;

    protected override void OnInitView()
    {
        base.OnInitView();
        _togRecord = UITools.findChild<QWUIToggle>(_transform, "window/ToggGroup/Toggrecord");
        _togMake = UITools.findChild<QWUIToggle>(_transform, "window/ToggGroup/ToggMake");
    }

    protected override void AddEventListeners()
    {
        base.AddEventListeners();
        Register(Event_DriftBottle.CONDITION_RESPONSE, ReqDriftBotConditionCB);
    }

    private void ReqDriftBotConditionCB(int nEvent, object param)
    {
        // Either shortfall alone hides the tab: a required VIP of 3 against a user VIP of 2 hides
        // it even when recharge is enough. Nothing here shows it again.
        if (DataModule<DataDriftBottle>.Instance.ConditionData.totalRecharge > DataModule<DataUser>.Instance.totalRechge
            || DataModule<DataDriftBottle>.Instance.ConditionData.vip > DataModule<DataUser>.Instance.vipLevel)
        {
             _togMake.gameObject.SetActive(false);
        }
    }

    protected override void onStart()
    {
        base.onStart();
        DriftBottleManager.Instance.ReqCondition();
    }
}
