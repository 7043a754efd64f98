namespace QWData
{
    /// <summary>
    /// Language-table keys of the daily tasks (1052xxxx), read through LanguageManager.getValueEx.
    /// </summary>
    public enum LangLabel : uint
    {
        LL_LIVENESSTASK_GIVE = 10520001,
    }
}
