/*
 * Four corner seats plus an unknown seat, each carrying a Description string.
 */
using System.ComponentModel;
using Beebyte.Obfuscator;

[SkipRename]
public enum UserSeat
{
    [Description("Unknow")]
    Unknow = 0,
    [Description("leftTop")]
    leftTop = 1,
    [Description("rightTop")]
    rightTop = 2,
    [Description("rightBottom")]
    rightBottom = 3,
    [Description("leftBottom")]
    leftBottom = 4,
    /// <summary>
    /// Shares value 0, so ToString may return either name.
    /// </summary>
    [Description("Unknow")]
    None = Unknow,
}
