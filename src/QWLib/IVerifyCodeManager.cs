/*
 * SMS verification code contract. Codes are requested for each ReqVerifyCodeType, either by phone
 * number or with a prepared info object. The stored request time and IsCountDown control the
 * resend interval, which defaults to 180.
 */
using System;
using QWData;
namespace QWLib
{
	public enum ReqVerifyCodeType
	{
		None = 0,
		/// <summary>
		/// Values are explicit and 4 is skipped, so code that casts from an int must not assume a
		/// contiguous range.
		/// </summary>
		BindMsisdn = 1,
		ExchangeCallFee = 2,
		FindPassWd = 3,
		ShareBindPhone = 5,
		BindPersonalInfo = 6,
	}

	public interface IVerifyCodeManager
	{
        /// <summary>
        /// 验证时间间隔是否超出
        /// </summary>
        bool IsCountDown(int countDown = 180);

        /// <summary>
        /// 重置验证发送验证码时间
        /// </summary>
        DateTime ReqVerifyCodeTime { get; set; }

        /// <summary>
        /// 重置验证发送验证码时间
        /// </summary>
        void ResetReqVerifyCodeTime();

        /// <summary>
        /// 获取手机验证码
        /// </summary>
        /// <param name="type">验证码类型</param>
        /// <param name="phone">手机号</param>
        void GetVerifyCode(ReqVerifyCodeType type, string phone);

        /// <summary>
        /// Overload that takes a prepared ReqVerifyCodeInfo instead of a bare phone number.
        /// </summary>
        void GetVerifyCode(ReqVerifyCodeType type, ReqVerifyCodeInfo data);
    }
}
