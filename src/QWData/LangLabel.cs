namespace QWData
{
    /// <summary>
    /// Language-table keys read through LanguageManager.getValueEx. src holds no record of the
    /// number; it is taken from the daily-task key range (1052xxxx).
    /// </summary>
    public enum LangLabel : uint
    {
        LL_LIVENESSTASK_GIVE = 10520001,
    }
}
