/// <summary>
/// 用户信息修改操作码 
/// </summary>
public enum UserInfoUpdateOperateCodeType
{
    /// <summary>
    /// 1修改昵称
    /// </summary>
    UpdateNick = 1,
    /// <summary>
    ///  2修改登录密码
    /// </summary>
    UpdatePassword = 2,
    /// <summary>
    ///3绑定手机
    /// </summary>
    BindPhone = 3,
    /// <summary>
    /// 4绑定邮箱
    /// </summary>
    BindEmail = 4,
    /// <summary>
    /// 5修改头像
    /// </summary>
    UpdateHead = 5,
    /// <summary>
    /// 6获取手机验证码
    /// </summary>
    GetMsisdVerifyCode = 6,
    /// <summary>
    /// 7获取邮箱验证码
    /// </summary>
    GetEMailVerifyCode = 7,
    /// <summary>
    /// 8 修改昵称，带 id 和 password
    /// </summary>
    UpdatNickNew = 8,

    /// <summary>
    /// 无操作
    /// </summary>
    None = -1
}

/// <summary>
/// 操作返回码
/// </summary>
public enum UserInfoUpdateResultCodeType
{
    /// <summary>
    /// 成功1
    /// </summary>
    Success = 1,
    /// <summary>
    /// 昵称重复2
    /// </summary>
    NickRepeat = 2,
    /// <summary>
    /// 金币不够3
    /// </summary>
    LessMoney = 3,
    /// <summary>
    /// 旧密码错误4
    /// </summary>
    OldPasswordErr = 4,
    /// <summary>
    /// 验证码错误5
    /// </summary>
    VerifyCodeErr = 5,
    /// <summary>
    /// 获取手机验证码错误6
    /// </summary>
    GetMobileIdentifyErr = 6,
    /// <summary>
    /// 获取邮箱验证码错误7
    /// </summary>
    GetMailIdentifyErr = 7,
    /// <summary>
    /// 设置头像失败 8
    /// </summary>
    SetPictureErr = 8,
    /// <summary>
    /// 修改昵称带 id 和 password 失败 9 
    /// </summary>
    GetMobileIdAndPasswordErr = 9,
    /// <summary>
    /// 昵称非法10
    /// </summary>
    NickIllege = 10,
    /// <summary>
    /// 昵称为空11
    /// </summary>
    NickEmpty = 11,
    /// <summary>
    /// 金币不足12
    /// </summary>
    LessCoin = 12,
}
