/// <summary>
/// Declares an object-argument callback and repeat-interval values numbered 1 through 8.
/// </summary>
public delegate void notifyBtnFunc(object param);
public enum TypePushRepeatIntervalType
{
    kYEAR = 1,
    kMONTH,
    kWEEK,
    kDAY,
    kHOUR,
    kMINUTE,
    kSECOND,
    kDELAY_TIME
}
