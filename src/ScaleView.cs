/********************************************************************
	created:	2012/04/26
	file name:	ScaleView.cs	
	
	purpose:	适配
*********************************************************************/
using UnityEngine;
using UnityEngine.UI;
using QWLib;

/// <summary>
/// Sizes this element's RectTransform from ScreenInfo according to sizeType. It sizes once at view
/// initialisation and again on every NotifySizeChange that CameraScale sends after a resize.
/// </summary>
public class ScaleView : QWMonoBehaviour
{
	/// <summary>
	/// Chooses pixel or S units, and the full screen or the collision-scaled area.
	/// </summary>
	[SerializeField]
	public emSizeType sizeType = emSizeType.emFullScreen;


	#region Unity回调

	protected override void OnInitView()
	{
		base.OnInitView();

		SetSizeDelta();
	}

	protected override void AddEventListeners()
	{
		base.AddEventListeners();
		// Without this registration, the element would keep its initial size after a window
		// resize.
		Register(Event_UI.NotifySizeChange,new OnEventFunc(OnNotifySizeChange));
	}
	#endregion

	#region 事件监听

	private void OnNotifySizeChange(int id, object param)
	{
		SetSizeDelta();
	}
	#endregion

	#region 内部函数

	private void SetSizeDelta()
	{
		// A sizeType outside these four cases leaves sizeDelta untouched. The collision cases
		// follow ScreenInfo's height-fit or width-fit choice.
		switch (sizeType)
		{
			case emSizeType.emScaleScreenS:
				{
					_transform.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenInfo.Instance.collisionWidthS, ScreenInfo.Instance.collisionHeightS);
					break;
				}
			case emSizeType.emScaleScreen:
				{
					_transform.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenInfo.Instance.collisionWidth, ScreenInfo.Instance.collisionHeight);
					break;
				}
			case emSizeType.emFullScreen:
				{
					_transform.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenInfo.Instance.fullWidth, ScreenInfo.Instance.fullHeight);
					break;
				}
			case emSizeType.emFullScreenS:
				{
					_transform.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenInfo.Instance.fullWidthS,ScreenInfo.Instance.fullHeightS);
					break;
				}
		}
	}
	#endregion
}
