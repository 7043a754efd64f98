namespace QWLib
{
    /// <summary>
    /// Payment kinds an SDK offers through getAlnonix; normal is the default index 0.
    /// </summary>
    public enum TypeAlnonix
    {
        normal = 0,
    }
}
