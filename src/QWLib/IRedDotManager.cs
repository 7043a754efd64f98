/*
 * Declares the red dot contract. Status is requested from and reported to the server, stored as a
 * RedDotItem for each type and group, and changed through show/count events. Receivers are
 * attached under a UI Transform, optionally at a Vector2 position, and senders push show state.
 * Most members come in pairs, one for the RedDotType enum and one for a raw int type, so callers
 * can use either.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

namespace QWLib
{
	/// <summary>
	/// Shape of a red dot change event; the group defaults to RedDotGroup.Default.
	/// </summary>
	public delegate void OnSendEvent(int type,bool show , int count,  RedDotGroup group = RedDotGroup.Default);
	
	public interface IRedDotManager
	{
		#region 对外接口

		/// <summary>
		/// 向服务器请求服务数据
		/// </summary>
		void ReqRedDotInfo();
		/// <summary>
		/// 接收服务器数信息
		/// </summary>
		void RecvRedDotInfo(List<RedPointInfo> info);

		/// <summary>
		//// 向服务器请求修改信息
		/// </summary>
		void ReqSetRedDotStatus(int type, int id, int status, int clearFlag);

		/// <summary>
		/// 服务器返回修改结果
		/// </summary>
		void RecvSetRedDotStatus(int result);

		/// <summary>
		/// 根据类型获得信息数据
		/// </summary>
		RedDotItem GetDataItem(int type, RedDotGroup group);
		/// <summary>
		/// Overload that takes the RedDotType enum instead of an int type.
		/// </summary>
		RedDotItem GetDataItem(RedDotType type, RedDotGroup group);

		/// <summary>
		/// 向消息中心发送修改红点信息的消息
		/// </summary>
		void SendEvent(int type, bool show, int count , RedDotGroup group);
		/// <summary>
		/// Enum overload of the int SendEvent.
		/// </summary>
		void SendEvent(RedDotType type, bool show, int count , RedDotGroup group);

		/// <summary>
		/// 创建消息接收者
		/// </summary>
		IRedDotRecver CreateRecver(RedDotType type, Transform parent,RedDotGroup group);
		/// <summary>
		/// The pos variant places the dot at a Vector2 position under the parent.
		/// </summary>
		IRedDotRecver CreateRecver(RedDotType type, Transform parent, Vector2 pos, RedDotGroup group);
		
		/// <summary>
		/// 创建消息发送者
		/// </summary>
		IRedDotSender CreateSender(RedDotType type);
		/// <summary>
		/// Int overload of the enum CreateSender.
		/// </summary>
		IRedDotSender CreateSender(int type);

		/// <summary>
		/// Overloads that take no type argument.
		/// </summary>
		IRedDotRecver CreateRecver(Transform parent);
		IRedDotRecver CreateRecver(Transform parent,Vector2 pos);
		
		/// <summary>
		/// The int type overload without a group.
		/// </summary>
		IRedDotRecver CreateRecver(int type, Transform parent);
		IRedDotRecver CreateRecver(int type, Transform parent, Vector2 pos, RedDotGroup group);
		#endregion

		#region 红点开关设定
		/// <summary>
		/// Returns the SwitchDefine set for one red dot type.
		/// </summary>
		SwitchDefine GetReddotSwitch(RedDotType type);
		#endregion
	}
}
