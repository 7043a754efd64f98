namespace QWLib
{
    /// <summary>
    /// The type MonoManagerBase hands out for DailyPackageManager; callers use no members through it.
    /// </summary>
    public interface IDailyPackageManager
    {
    }
}
