using QWData;
namespace QWLib
{
    /// <summary>
    /// Password reset and registration by phone; each request has an OnRecv result handler.
    /// </summary>
    public interface IPwdResetManager
    {
        /// <summary>
        /// 发送重置密码手机验证
        /// </summary>
        void ReqResetPwdVerifyCode(string phoneNum);

        /// <summary>
        /// 发送重置密码手机短信验证码
        /// </summary>
        void ReqResetPwdVerifyCode(ReqVerifyCodeInfo data);


        /// <summary>
        /// 接受发送重置密码手机验证回调
        /// </summary>
        void OnRecvGetVerifyCodeResult();

        /// <summary>
        /// 发送重置密码
        /// </summary>
        void ReqResetPwd(string phoneNum, string pwd, string verifyCode);

        /// <summary>
        /// 发送重置密码
        /// </summary>
        void ReqResetPwd(ReqResetPwdInfo data);


        /// <summary>
        /// //接受重置密码结果回调
        /// </summary>
        void OnRecvResetPwd(int result);

        /// <summary>
        /// //发送验证码到手机上——注册专用
        /// </summary>
        void ReqRegisterAccountVerifyCode(string phoneNum);

        /// <summary>
        /// //发送注册账号——注册专用(用户使用账密登录的请求)
        /// </summary>
        void ReqRegisterAccount(string phoneNum, string pwd, string verifyCode);



        /// <summary>
        /// //接受注册账号结果回调(-3该账号已存在)
        /// </summary>
        void OnRecvRegisterAccount(uint result);

      
    }
}
