namespace QWLib
{
    /// <summary>
    /// The type MonoManagerBase hands out for GunEquipManager; callers use no members through it.
    /// </summary>
    public interface IGunEquipManager
    {
    }
}
