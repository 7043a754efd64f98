/*
 * Effect manager for the energy gun's appear and disappear effects, loading prefabs from the
 * energy effect resource folder. Each public method asks for a fixed prefab name, getClassName
 * maps that name to its effect class, and the method plays the effect unless none comes back.
 */
using UnityEngine;

public class EnergyEffectMgr : BaseEffectMgr, IEnergyEffectMgr
{

    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/EnergyEffect/";
    }

    protected override string getClassName(string prefab)
    {
        // Only these two prefab names are mapped; any other name gives an empty class name.
        if (prefab.Equals("Gun_6_Item"))
        {
            // The formatting only yields the literal class name.
            return "" + string.Format("{0}", "EnergyEffectAppear");
        }
        if (prefab.Equals("Gun_6_Dis"))
        {
            return "" + string.Format("{0}", "EnergyEffectDisappear");
        }
        return string.Empty;
    }

    public void appear(Vector3 from, Vector3 to)
    {
        string path = "Gun_6_Item";
        EnergyEffectAppear energyEffect = getEffect<EnergyEffectAppear>(path);
        // If no effect is returned, nothing is played.
        if (energyEffect == null)
        {
            return;
        }
        energyEffect.play(from, to, null);
    }

    public void disappear(ISeatInfo seatInfo)
    {

        string path = "Gun_6_Dis";
        EnergyEffectDisappear energyEffect = getEffect<EnergyEffectDisappear>(path);
        if (energyEffect == null)
        {
            return;
        }
        energyEffect.play(seatInfo);
    }

};
