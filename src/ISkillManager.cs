/*
 * Skills keyed by prop type; AddSkill needs a SkillBase subtype with a parameterless constructor.
 */
using QWData;

public interface ISkillManager
{
    SkillBase GetSkill(PropsType type);

    void ExecSkill(PropsType type);

    void AddSkill<T>(SkillButton btn) where T : SkillBase, new();
}
