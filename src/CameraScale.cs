/********************************************************************
	created:	2012/04/26
	file name:	CameraScale.cs
	
	purpose:	相机缩放脚本
*********************************************************************/

using System;
using UnityEngine;
using QWLib;

/// <summary>
/// Keeps the shared ScreenInfo layout sizes in step with the window's aspect ratio. On awake it
/// caches the screen size and fills ScreenInfo through CalcScreenSize; Update then polls the pixel
/// size every frame. When the size changes, it recomputes the sizes and then broadcasts
/// Event_UI.NotifySizeChange, so listeners such as ScaleView read the new values.
/// </summary>
public class CameraScale : QWMonoBehaviour
{
	#region 成员变量
	private float _screenWidth;
	private float _screenHeight;

	/// <summary>
	/// 后面计算
	/// </summary>
	private float _standardScaler;
	private float _curScaler;
	private Camera _camera;
	#endregion

	#region Unity回调

	protected override void onAwake()
	{
		base.onAwake();

		// The cached size is what Update compares against, so it must be set here to avoid a
		// spurious resize event on the first frame.
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		_standardScaler = Convert.ToSingle(ScreenInfo.DEF_WIDTH) / Convert.ToSingle(ScreenInfo.DEF_HIGTH);
		_curScaler = ScreenInfo.Instance.curScaler;
		_camera = GetComponent<Camera>();
		CalcScreenSize();
	}

	void Update()
	{
		if (_screenWidth != Screen.width || _screenHeight != Screen.height)
		{
			_screenWidth = Screen.width;
			_screenHeight = Screen.height;
			// Recalculating before SendEvent matters: handlers read ScreenInfo synchronously and
			// would otherwise see the old sizes.
			CalcScreenSize();
			QWLib.EventSystem.SendEvent(Event_UI.NotifySizeChange, null);
		}
	}
	#endregion


	#region 内部函数

	private void SetCameraScale()
	{
		//计算宽高缩放比例
		float calcWidth = UnityEngine.Screen.height * ScreenInfo.DEF_WIDTH;
		float calcHigth = UnityEngine.Screen.width * ScreenInfo.DEF_HIGTH;

		// calcWidth < calcHigth means width/height is wider than DEF_WIDTH:DEF_HIGTH, giving a
		// centred pillarbox. For example, at 2340x1080, wScale ≈ 0.82 and startPos ≈ 0.09.
		if (calcWidth < calcHigth)
		{
			float wScale = Convert.ToSingle(calcWidth) / Convert.ToSingle(calcHigth);
			float startPos = (1 - wScale) * 0.5f;
			_camera.rect = new Rect(startPos, 0f, wScale, 1f);
		}
		else
		{
			float hScale = Convert.ToSingle(calcHigth) / Convert.ToSingle(calcWidth);
			float startPos = (1 - hScale) * 0.5f;
			_camera.rect = new Rect(0f, startPos, 1f, hScale);
		}
	}

	private void CalcScreenSize()
	{
		float standardScaler = Convert.ToSingle(ScreenInfo.DEF_WIDTH) / Convert.ToSingle(ScreenInfo.DEF_HIGTH);
		float curScaler = ScreenInfo.Instance.curScaler;

		// A wider-than-reference screen keeps the 720 height and widens: 2340x1080 (aspect 2.1667)
		// gives fullWidth = ceil(1560.0) = 1560. A narrower one keeps 1280 and grows taller:
		// 1024x768 gives fullHeight = 960.
		if (standardScaler <= curScaler)
		{
			ScreenInfo.Instance.fullWidth = Mathf.CeilToInt(ScreenInfo.DEF_HIGTH * curScaler);
			ScreenInfo.Instance.fullHeight = ScreenInfo.DEF_HIGTH;
			ScreenInfo.Instance.fullWidthS = ScreenInfo.DEF_HIGTH_S * curScaler;
			ScreenInfo.Instance.fullHeightS = ScreenInfo.DEF_HIGTH_S;
		}
		else
		{
			ScreenInfo.Instance.fullWidth = ScreenInfo.DEF_WIDTH;
			ScreenInfo.Instance.fullHeight = Mathf.CeilToInt(ScreenInfo.DEF_WIDTH / curScaler);
			// The S sizes take the same value in both branches: height 10 and width 10 times the
			// aspect.
			ScreenInfo.Instance.fullWidthS = ScreenInfo.DEF_HIGTH_S * curScaler;
			ScreenInfo.Instance.fullHeightS = ScreenInfo.DEF_HIGTH_S;
		}
	}
	#endregion
}
