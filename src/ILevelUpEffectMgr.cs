/// <summary>
/// Plays the level-up effect for a given level.
/// </summary>
public interface ILevelUpEffectMgr : IBaseEffectMgr
{
    void playEffect(uint level);
}
