/// <summary>
/// Called through IBaseEffectMgr; it adds nothing of its own.
/// </summary>
public interface IDiedEffectMgr : IBaseEffectMgr
{
}
