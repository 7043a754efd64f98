namespace QWLib
{
	public interface ISRDebugManager
	{
		/// <summary>
		/// 添加系统参数
		/// </summary>
		/// <param name="strKey">参数键值</param>
		/// <param name="data">参数内容</param>
		void AddSystemInfo(string strKey, object data, string strGroup = "CalroTix");
		
		/// <summary>
		/// 移除一组系统参数信息
		/// </summary>
		/// <param name="strGroup">组名</param>
		void RemoveGroup(string strGroup);

		/// <summary>
		/// Turns the debug panel on or off.
		/// </summary>
		void Enable(bool flag);
		
	}
}
