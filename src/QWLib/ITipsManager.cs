using UnityEngine;



namespace QWLib
{
	/// <summary>
	/// Handle for showing, hiding or updating a created tip.
	/// </summary>
	public interface ITipItem
	{
		void SetMsg (string msg);
		void Show ();
		void Hide ();
	}

    /// <summary>
    /// 提示信息
    /// </summary>
	public interface ITipsManager
	{
        /// <summary>
        /// 创建一个倒计时提示
        /// </summary>
		ITipItem CreateTimeTip(string msg, float time = 3f);
        /// <summary>
        /// 创建一个长按提示
        /// </summary>
		ITipItem CreatePressTip(string msg, Transform transform);
        /// <summary>
        /// 创建一个Toast提示
        /// </summary>
		ITipItem CreateToast(string msg);
        /// <summary>
        /// 创建一个长按提示 自定义
        /// </summary>
		ITipItem CreatePressTipCustom(string msg, Transform transform);
    }
}
