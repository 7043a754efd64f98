/*
 * Contracts for a red dot receiver, which exposes its transform and type and shows or hides a dot
 * with a count, and for a sender, which pushes show state.
 */
using UnityEngine;

namespace QWLib
{
	public delegate void OnEventFunc(int nEvent, object param);
	
	public interface IRedDotRecver
	{
		RectTransform DotTrans { get; }
		
		int dotType { get; }
		
		bool isShow{get;}
		
		void Show(bool show, int count = 0);
	}
	
	public interface IRedDotSender
	{
		void sendShow(bool show, int count);
	}
}
