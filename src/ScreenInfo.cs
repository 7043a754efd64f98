/********************************************************************
	创建时间:   2016/07/04 12:06:10
	文件名:     ScreenInfo.cs
	文件路径:   CodeBase/Client/Game/Common/ScreenInfo.cs
	功能:		屏幕信息计算类

	说明:		计算屏幕宽高，和屏幕屏幕比率
*********************************************************************/
using System;
using UnityEngine;
using QWLib;

/// <summary>
/// Singleton holding the reference design size, 1280x720 in pixels and 17.778x10 in S units. It
/// also holds layout sizes for the current screen. CameraScale writes the full sizes, and the
/// collision properties derive a fixed-aspect area from them. Each aspect reading is taken live
/// from Screen.
/// </summary>
public class ScreenInfo : Singleton<ScreenInfo>
{
	#region 成员变量


	private float _curScaler;
	private int _fullWidth;
	private int _fullHeight;
	private float _fullWidthS;
	private float _fullHeightS;

	private float _ratioX;
	private float _ratioY;

	/// <summary>
	/// Set once in the static constructor. The DEF_WIDTH/DEF_HIGTH ratio, about 1.778, is the
	/// reference aspect used by CameraScale and as the default collisionScale.
	/// </summary>
	public static readonly int DEF_WIDTH;
	public static readonly int DEF_HIGTH;
	public static readonly float DEF_WIDTH_S;
	public static readonly float DEF_HIGTH_S;

	private float _collisionScale;

	#endregion

	#region 构造函数
	static ScreenInfo()
	{
		DEF_WIDTH = 1280;
		DEF_HIGTH = 720;
		DEF_WIDTH_S = 17.778f;
		DEF_HIGTH_S = 10.0f;
	}

	#endregion


	#region 对外属性

	/// <summary>
	/// 用于UI尺寸适配的屏幕比率
	/// </summary>
	public float curScaler
	{
		get
		{
			// This is recomputed on every read, so it tracks resizes without any notification. The
			// cached field is only overwritten.
			_curScaler = Convert.ToSingle(UnityEngine.Screen.width) / Convert.ToSingle(UnityEngine.Screen.height);
			return _curScaler;
		}
	}

	/// <summary>
	/// X坐标比率
	/// </summary>
	public float ratioX
	{
		get
		{
			return _ratioX;
		}
	}

	/// <summary>
	/// Y坐标比率
	/// </summary>
	public float ratioY
	{
		get
		{ 
			return _ratioY;
		}
	}

	/// <summary>
	/// 全尺寸屏幕宽
	/// </summary>
	public int fullWidth
	{
		get { return _fullWidth; }
		set {_fullWidth = value; }
	}

	/// <summary>
	/// 全尺寸屏幕高
	/// </summary>
	public int fullHeight
	{
		get { return _fullHeight; }
		set { _fullHeight = value; }
	}

	/// <summary>
	/// 全尺寸屏幕宽s
	/// </summary>
	public float fullWidthS
	{
		get { return _fullWidthS; }
		set
		{
			_fullWidthS = value;
			// ratioX is derived here and rounded to three decimals. For example, fullWidthS 21.667
			// divided by 17.778 gives 1.219.
			_ratioX = Mathf.Round(Convert.ToSingle(_fullWidthS) / DEF_WIDTH_S * 1000f) / 1000f;
		}
	}

	/// <summary>
	/// 全尺寸屏幕高s
	/// </summary>
	public float fullHeightS
	{
		get { return _fullHeightS; }
		set 
		{ 
			_fullHeightS = value;
			_ratioY = Mathf.Round(Convert.ToSingle(_fullHeightS) / DEF_HIGTH_S * 1000f) / 1000f;
		}
	}

	/// <summary>
	/// 碰撞拉伸系数<1:适应高度拉伸宽度,>1:适应宽度拉伸高度,=1:维持宽高不通拉伸
	/// </summary>
	public float collisionScale
	{
		get
		{
			return _collisionScale;
		}
		set
		{
			_collisionScale = value;
		}
	}

	/// <summary>
	/// 碰撞宽度
	/// </summary>
	public float collisionWidth
	{
		get
		{
			// If the screen is at least as wide as collisionScale, height is kept and width =
			// fullHeight*collisionScale, so a height of 720 gives 1280. Otherwise width is kept
			// and height = fullWidth/collisionScale.
			if (collisionScale <= curScaler)//适应高度
			{
				return _fullHeight * collisionScale;
			}
			else//适应宽度
			{
				return _fullWidth;
			}
		}
	}

	/// <summary>
	/// 碰撞高度
	/// </summary>
	public float collisionHeight
	{
		get
		{
			if(collisionScale <= curScaler)//适应高度
			{
				return _fullHeight;
			}
			else//适应宽度
			{
				return _fullWidth / collisionScale;
			}
		}
	}

	/// <summary>
	/// 碰撞宽度s
	/// </summary>
	public float collisionWidthS
	{
		get
		{
			if (collisionScale <= curScaler)//适应高度
			{
				return _fullHeightS * collisionScale;
			}
			else//适应宽度
			{
				return _fullWidthS;
			}
		}
	}

	/// <summary>
	/// 碰撞高度s
	/// </summary>
	public float collisionHeightS
	{
		get
		{
			if (collisionScale <= curScaler)//适应高度
			{
				return _fullHeightS;
			}
			else//适应宽度
			{
				return _fullWidthS / collisionScale;
			}
		}
	}
	#endregion

	protected override void Init()
	{
		base.Init();

		// Raw pixel size stands in until CameraScale.CalcScreenSize overwrites these with
		// reference-based values.
		_fullWidth = Screen.width;
		_fullHeight = Screen.height;

		collisionScale = Convert.ToSingle(DEF_WIDTH) / Convert.ToSingle(DEF_HIGTH);
	} 
}
