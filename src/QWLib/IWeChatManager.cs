/*
 * WeChat install check, login and share contract. The info callback also reports whether
 * authorization must be redone.
 */
namespace QWLib
{
	public delegate void OnGetWeChatInfor(WeChatInfo info, bool needReAuth);
	
	public interface IWeChatManager
	{
		bool CanWeChatShare { get; }
		
		WeChatInfo WeChatInfo { get; }
		
		bool IsWeChatInstalled ();
		
		void WeChatLogin ();
		
		/// <summary>
		/// Login path that takes a unionId that is already known.
		/// </summary>
		void WeChatLoginByUnionId (string unionId);
		
		void WeChatShare ();
		
		void ShareInfo (int shareType, string imgFilePath);
	}
}
