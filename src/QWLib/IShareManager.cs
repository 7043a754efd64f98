using UnityEngine;
using LitJson;


namespace QWLib
{
	public interface IShareManager
	{
		#region 渠道分享

		/// <summary>
		/// Set once the phone number has been verified for sharing.
		/// </summary>
		bool IsVerifyPhone{ get; set; }
		
		/// <summary>
		/// 向服务器验证数据
		/// </summary>
		void ShareCheckPhone (string phone);
		
		/// <summary>
		/// 将验证码信息发送到服务器
		/// </summary>
		void ShareBindPhone (string code);
		
		/// <summary>
		/// 是否存在微信分享活动
		/// </summary>
		bool HasWeChatShareTask {get;}

		/// <summary>
		/// 查找微信分享活动
		/// </summary>
		void CheckWeChatShareTask ();

        /// <summary>
        /// 查找11月2日微信分享活动
        /// </summary>
        void CheckWeChatShareTaskV2();

        /// <summary>
        /// 分享
        /// </summary>
        void Share ();

        /// <summary>
        /// Share parameters arrive as JSON from the web side.
        /// </summary>
        void ShareFromJS(JsonData jsonData);

		/// <summary>
		/// 分享成功回调
		/// </summary>
		void RecordShareSucc ();

		/// <summary>
		/// 分享平台链接
		/// </summary>
		/// <param name="identifier">平台英文标识</param>
		/// <param name="appName">平台全称</param>
		void OpenOtherAppFromJS(string identifier, string appName);
		#endregion
	}
}
