/// <summary>
/// tuzi提供的错误码
/// </summary>
public enum AlnonixFailedType
{
    /// <summary>
    /// Zero is the default of an uninitialised value, so a missing code reads as Unkown.
    /// </summary>
    Unkown = 0,//未知错误
    Check = 1,//用户参数错误
    TimeOut = 2,//超时
    Sdk = 3,   //sdk错误
    TypeSdk= 4,//TypeSDK错误
    IOSTransaction=5,//ios 错误
}

/// <summary>
/// 事件类型
/// </summary>
public enum TypeEventType
{
    /// <summary>
    /// 错误状态
    /// </summary>
    EVENT_ERROR=0,
    /// <summary>
    /// 登入成功
    /// </summary>
    EVENT_LOGIN_SUCCESS,
    /// <summary>
    /// 图资支付结果
    /// </summary>
    EVENT_ALNONIX_RESULT,
    /// <summary>
    /// 退出登入
    /// </summary>
    EVENT_LOGOUT,
    /// <summary>
    /// 初始化完成
    /// </summary>
    EVENT_INIT_FINISH
}

/// <summary>
/// 方向
/// </summary>
public enum Direction
{
    Horizontal = 0,
    Vertical = 1,
}

/// <summary>
/// Handlers get the whole event object; its kind comes from TypeEventType, where EVENT_ERROR is 0.
/// </summary>
public delegate void U3DTypeEventDelegate(U3DTypeEvent evt);
