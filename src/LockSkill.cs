/*
 * Lock-fish skill that reads its data from DataProps.SkillLock and sends the self lock start and
 * end events when the skill starts and ends.
 */
using QWData;
using QWLib;
using UnityEngine;

public class LockSkill : SkillBase
{
    public LockSkill()
    {
        type = PropsType.TYPE_LOCK_FISH_SKILL;
    }

    public override BackpackItemInfoModel GetData()
    {
        return DataProps.Instance.SkillLock;
    }

    public override void StartSkill()
    {
        EventSystem.SendEvent(Event_GAME.SelfLockSkillStart);
    }

    public override void EndSkill()
    {
        EventSystem.SendEvent(Event_GAME.SelfLockSkillEnd);
    }
}
