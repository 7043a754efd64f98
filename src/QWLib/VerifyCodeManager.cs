 /*
  * Runs a resend cooldown for verification codes and forwards code requests as ReqVerifyCode
  * packets. RecvVerifyCode stamps ReqVerifyCodeTime with the current time when a request succeeds,
  * and IsCountDown measures against that stamp. Init, login and logout push the stamp ten minutes
  * into the past, which ends any cooldown of 600 seconds or less.
  */
 using System;

 namespace QWLib
{	
	public class VerifyCodeManager : ManagerBase<VerifyCodeManager, IVerifyCodeManager>,IVerifyCodeManager
	{
		private DateTime _reqVerifyCodeTime;
		public DateTime ReqVerifyCodeTime
		{
			get { return _reqVerifyCodeTime; }
			set { _reqVerifyCodeTime = value; }
		}
		
		public override void Init()
		{
			base.Init();
			ReqVerifyCodeTime = DateTime.Now.AddMinutes(-10);
		}
		
		/// <summary>
		/// True while fewer than countDown seconds have passed since the stamp. For example, 60
		/// seconds after a successful request with the default of 180, it returns true.
		/// </summary>
		public bool IsCountDown(int countDown=180)
		{
			TimeSpan time =  DateTime.Now - ReqVerifyCodeTime;
			double timeLetf = time.TotalSeconds;
			return timeLetf < countDown;
		}
		
		public void ResetReqVerifyCodeTime()
		{
			ReqVerifyCodeTime = DateTime.Now.AddMinutes(-10);
		}

		/// <summary>
		/// 获取验证码
		/// </summary>
		public void GetVerifyCode(ReqVerifyCodeType type,string phone)
		{
			// Null or empty numbers send nothing and leave the cooldown untouched.
			if(string.IsNullOrEmpty(phone))
			{
				return;
			}
			ReqMsgBase.GetNewItem<QWPacket.ReqVerifyCode>().Req(type,phone);
		}
		
		/// <summary>
		/// 获取验证码
		/// </summary>
		public void GetVerifyCode(ReqVerifyCodeType type,ReqVerifyCodeInfo data)
		{
			if(Extension.IsNullOrDestroyed(data))
			{
				return;
			}
			ReqMsgBase.GetNewItem<QWPacket.ReqVerifyCode>().Req(type,data);
		}

		public override void OnLogin()
		{
			base.OnLogin();
			ResetReqVerifyCodeTime();
		}

		public override void OnLogout()
		{
			base.OnLogout();
			ResetReqVerifyCodeTime();
		}
	}
}
