/*
 * Effect manager for death effects that loads prefabs from the death effect resource folder and
 * maps every prefab name to the DiedEffect class.
 */
using UnityEngine;

public class DiedEffectMgr : BaseEffectMgr, IDiedEffectMgr {

    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/DiedEffect/";
    }

    protected override string getClassName(string prefab)
    {
        return "DiedEffect";
    }
}
