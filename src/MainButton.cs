/*
 * Opens a window by a stored type or class name when clicked, replacing the current window, after
 * the base click handling runs. A static helper finds the button under a parent and binds a window
 * type. An optional child tip object is looked up once and then toggled.
 */
using UnityEngine;
using QWData;

public class MainButton : QWButton
{
	private string _panelClassName;

	private GameObject _tips;

	public void initPanel<T>() where T : WindowBase
	{
		this._panelClassName = typeof(T).ToString();
	}

	public void initPanel(string name)
	{
		this._panelClassName = name;
	}

	public void initTips(string path)
	{
		Transform transform = base.transform.FindChild(path);
		if (transform != null)
		{
			this._tips = transform.gameObject;
		}
	}

	public void showTips(bool flag)
	{
		if (!this._tips.IsNullOrDestroyed())
		{
			this._tips.SetActive(flag);
		}
	}

	protected override void selfOnClick()
	{
		base.selfOnClick();
		this.createPanel();
	}

	public void createPanel()
	{
		WindowManager.AddWindow<WindowBase>(this._panelClassName, null, CreateWinMode.CloseCurWin, true, true, null);
	}

	public static MainButton initButton<T>(Transform parent, string path, SwitchDefine flag = SwitchDefine.None, bool defauleShow = false) where T : WindowBase
	{
		if (string.IsNullOrEmpty(path) || parent == null)
		{
			return null;
		}
		MainButton mainButton = UITools.findChild<MainButton>(parent, path, false);
		if (mainButton == null)
		{
			return null;
		}
		mainButton.initPanel<T>();
		// A set switch flag decides visibility from switch data; defauleShow applies only when
		// flag is None.
		if (flag != SwitchDefine.None)
		{
			mainButton.gameObject.SetActive(DataModule<DataSwitch>.Instance.SwitchFlag(flag, false));
		}
		else
		{
			mainButton.gameObject.SetActive(defauleShow);
		}
		return mainButton;
	}
}
