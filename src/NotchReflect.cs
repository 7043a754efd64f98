/// <summary>
/// 凹口屏适配位置
/// </summary>
public enum emNotchFitPos
{
    /// <summary>
    /// All = 4 is a separate value, not a bit flag combining the four sides.
    /// </summary>
    Left = 0,
    Top = 1,
    Right = 2,
    Bottom = 3,
    All = 4,
}

/// <summary>
/// 凹口屏适配尺寸类型
/// </summary>
public enum emSizeType
{
    /// <summary>
    /// The S variants take odd values, each one after its base type.
    /// </summary>
    emFullScreen = 0,
    emFullScreenS = 1,
    emScaleScreen = 2,
    emScaleScreenS = 3,
}
