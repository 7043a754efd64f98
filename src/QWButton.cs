/*
 * Extends the UI Button so that a click plays a UI sound, records an activity event, then calls a
 * plain callback and a parameterised callback, each only if set. Awake turns off keyboard
 * navigation, caches the background image, its starting color and the label with its Gradient, and
 * registers the click listener. SetEnable uses the cached color to gray out and restore the
 * background. Static helpers find or add the button and attach a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using QWLib;
public class QWButton : Button
{
	public Text Text { get; set; }

	public Action onClickFunc
	{
		set
		{
			this._onClickFunc = value;
		}
	}

	public void SetParamCallFunc(OnButtonClick func, object param)
	{
		this._onClickFuncParam = func;
		this._param = param;
	}

	protected Action _onClickFunc;

	protected OnButtonClick _onClickFuncParam;

	private Color _disableColor = Color.gray;

	private Color _defaultImageColor;

	private Gradient _gradient;

	private Image _btnBg;

	private object _param;

	private void Awake()
	{
		Navigation navigation = default(Navigation);
		navigation.mode = Navigation.Mode.None;
		this.navigation = navigation;
		this._btnBg = base.transform.GetComponent<Image>();
		try
		{
			// Looks for a child named QWText first and falls back to any QWText below; an
			// exception is logged and Awake continues.
			this.Text = base.transform.FindChild<QWText>("QWText", false);
			if (this.Text.IsNullOrDestroyed())
			{
				this.Text = base.gameObject.GetComponentInChildren<QWText>();
			}
			if (!this.Text.IsNullOrDestroyed())
			{
				this._gradient = this.Text.gameObject.GetComponent<Gradient>();
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
		if (this._btnBg != null)
		{
			this._defaultImageColor = this._btnBg.color;
		}
		base.onClick.AddListener(new UnityAction(this.handleClick));
	}

	protected virtual void selfOnClick()
	{
		SoundManager.Instance.playUI("ui/button", 1f);
		this.writeEvent();
		if (!this._onClickFunc.IsNullOrDestroyed())
		{
			this._onClickFunc();
		}
		if (!this._onClickFuncParam.IsNullOrDestroyed())
		{
			this._onClickFuncParam(this._param);
		}
	}

	protected void writeEvent()
	{
		ActivityGameManager.Instance.ActivityGame();
	}

	public void SetEnable(bool enable, bool isGray = true)
	{
		// Returns early when the state is unchanged, so repeated calls leave colors alone; with
		// isGray false the background color is not touched.
		if (base.interactable == enable)
		{
			return;
		}
		base.interactable = enable;
		if (this._gradient != null)
		{
			this._gradient.enabled = enable;
		}
		if (isGray && this._btnBg != null)
		{
			this._btnBg.color = ((!enable) ? this._disableColor : this._defaultImageColor);
		}
	}

	public static QWButton initButton(Transform parent, string path, Action func, bool defauleShow = true)
	{
		QWButton qwbutton = UITools.findChild<QWButton>(parent, path, false);
		if (qwbutton == null)
		{
			return null;
		}
		qwbutton.gameObject.SetActive(defauleShow);
		if (func != null)
		{
			qwbutton.onClickFunc = func;
		}
		return qwbutton;
	}

	public static QWButton addButton(GameObject obj, Action func, bool defauleShow = true)
	{
		// Reuses a QWButton already on the object and adds one only when none is present.
		QWButton orAddComponent = obj.GetComponent<QWButton>();
		if (orAddComponent == null)
		{
			orAddComponent = obj.AddComponent<QWButton>();
		}
		orAddComponent.gameObject.SetActive(defauleShow);
		if (func != null)
		{
			orAddComponent.onClickFunc = func;
		}
		return orAddComponent;
	}

	private void handleClick()
	{
		this.selfOnClick();
	}
}
