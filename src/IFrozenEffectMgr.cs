/// <summary>
/// Frozen effect contract with separate calls to start and end the effect.
/// </summary>
public interface IFrozenEffectMgr
{
    void PlayEffect();
    void EndEffect();
}
