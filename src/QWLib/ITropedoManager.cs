namespace QWLib
{
    /// <summary>
    /// The type MonoManagerBase hands out for TropedoManager; callers use no members through it.
    /// </summary>
    public interface ITropedoManager
    {
    }
}
