using UnityEngine;

/// dlg 关闭窗口
public delegate void OnCloseWindow(string curWin, string nextWin);

/// <summary>
/// 窗口管理
/// </summary>
public interface IWindowManager
{
	/// <summary>
	/// A transform that serves as the parent for effects.
	/// </summary>
	Transform effectList { get; }

	/// <summary>
	/// 创建主窗口
	/// </summary>
	/// <typeparam name="T"></typeparam>
	WindowBase CreateWindow<T>(CreateWinMode mode = CreateWinMode.CloseCurWin, object param = null) where T : WindowBase;

	/// <summary>
	/// An empty prefabPath is the default; mode defaults to closing the current window.
	/// </summary>
	WindowBase CreateWindow<T>(string name, string prefabPath = "", CreateWinMode mode = CreateWinMode.CloseCurWin, object param = null) where T : WindowBase;

	/// <summary>
	/// 创建子窗口
	/// </summary>
	/// <typeparam name="T"></typeparam>
	WindowBase CreateSubWindow<T>(object param = null) where T : WindowBase;

	/// <summary>
	/// The named overload of CreateSubWindow, with an optional prefab path.
	/// </summary>
	WindowBase CreateSubWindow<T>(string name, string prefabPath = "", object param = null) where T : WindowBase;
	WindowBase CurWindow { get; }

	/// <summary>
	/// Called with the name of the window being closed and the name of the next one.
	/// </summary>
	OnCloseWindow onCloseFunc { get; set; }

	/// <summary>
	/// 关闭所有窗口
	/// </summary>
	void CloseAllWindow();

}
