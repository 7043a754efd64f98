/*
 * Skill tagged TYPE_FROZEN_FISH_SKILL whose backpack data is read from DataProps.SkillFrozen.
 */
using QWData;
using QWLib;
using UnityEngine;

public class FrozenSkill : SkillBase
{
    public FrozenSkill()
    {
        type = PropsType.TYPE_FROZEN_FISH_SKILL;
    }

    public override BackpackItemInfoModel GetData()
    {
        return DataProps.Instance.SkillFrozen;
    }
}
