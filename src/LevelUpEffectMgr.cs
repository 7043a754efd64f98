/*
 * Shows the level-up effect at the origin, either when a userLevelUp event carries reward data or
 * when playEffect is called directly. Both paths run only while the USER_LEVEL switch is on. Every
 * prefab name maps to the LevelUpEffect class.
 */
using QWLib;
using UnityEngine;
using QWData;
using QWPacket;

public class LevelUpEffectMgr : BaseEffectMgr, ILevelUpEffectMgr
{
    protected override void onAwake()
    {
        base.onAwake();
        _resPath = "GameScene/LevelUp/";
        Register(Event_GAME.userLevelUp, onUserLevelUp);
    }

    protected override string getClassName(string prefab)
    {
        return "LevelUpEffect";
    }

    private void onUserLevelUp(int id, object param)
    {
        if (param != null)
        {
            // This is an exact type match, so a subclass of RewardData would not trigger the
            // effect.
            if (param.GetType() == typeof(RewardData))
            {
                RewardData reward = param as RewardData;
                if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.USER_LEVEL, false))
                {
                    // The level comes from the current user data, not from the event, and the
                    // reward gold becomes the banner's score.
                    playEffect(Vector3.zero, DataModule<DataUser>.Instance.level, reward.gold, "LevelUpEffect");
                }
            }
        }
    }

    public void playEffect(uint level)
    {
        if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.USER_LEVEL, false))
        {
            // A score of zero makes LevelUpEffect hide the reward number and gold icon.
            playEffect(Vector3.zero, level, 0, "LevelUpEffect");
        }
    }

    private void onQuit()
    {

        // Shows the wait window before sending the quit-room request.
        WaitWindow.Instance.show();
        ReqQuitRoom.sendRequest();
    }


}
