/// <summary>
/// Read-only integer keys named for common dialog choices; OK and Confirm both hold 2013, so a
/// lookup by either gives the same result.
/// </summary>
public class LanguageKeyDefine
{
    public static readonly int OK = 2013;
    public static readonly int Cancel = 2012;
    public static readonly int Confirm = 2013;
    public static readonly int Yes = 2022;
    public static readonly int No = 2023;
    public static readonly int GoHall = 11000001;
    public static readonly int Exit = 2005;
    public static readonly int GoFishing = 2141;
}
