/*
 * Gets a GodOfWealthEffect for the given prefab from the GodOfWealthEffect resource path and
 * passes it the catch details; EffectEnd is the event that effect raises when it finishes.
 */
using QWLib;

public class GodOfWealthEffectMgr : BaseEffectMgr,IGodOfWealthEffectMgr
{
    public enum Event_GodOfWealth
    {
        EffectEnd
    }

    protected override void onAwake()
    {
        base.onAwake();

        _resPath = "GameScene/GodOfWealthEffect/";
    }

    public void playEffect(UnityEngine.Vector3 from, uint uin, int score, int gunLevel, string prefab, uint fishId)
    {
        GodOfWealthEffect effect = getEffect<GodOfWealthEffect>(prefab);
        effect.playEffect(uin, score, gunLevel, fishId);
    }

}
