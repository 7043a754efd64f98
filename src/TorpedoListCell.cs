/*
 * Shows one backpack item as a selectable cell with a count and an icon. Assigning CurPropsInfo
 * stores the item and redraws both. While enabled, the cell listens for backpack quantity changes
 * and redraws the count only when the changed id matches its item. Turning the toggle on passes
 * the item to OnToggleSelectedChange.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class TorpedoListCell : QWMonoBehaviour
{
	private Text _txtCount;
	private Image _imgTorpedo;
	private Toggle _toggle;
	private BackpackItemInfoModel _propsInfo;
	public OnToggleSelected OnToggleSelectedChange;

	public BackpackItemInfoModel CurPropsInfo
	{
		get
		{
			return _propsInfo;
		}
		set
		{
			_propsInfo = value;
			SetTorpedoCount();
			SetTorpedoIcon();
		}
	}

	private void Awake()
	{
		_txtCount = UITools.findChild<Text>(_transform, "Count");
		_imgTorpedo = UITools.findChild<Image>(_transform, "Icon");
		_toggle = _transform.GetComponent<Toggle>();
		_toggle.onValueChanged.AddListener(OnToggChange);
	}

	/// <summary>
	/// The count is refreshed on enable because changes made while the cell was disabled were not
	/// heard.
	/// </summary>
	private void OnEnable()
	{
		SetTorpedoCount();
		base.Register(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
	}

	private void OnDisable()
	{
		UnRegister(Event_Backpack.OnBackpackItemNumChangeNotify, OnBackpackItemNumChangeNotify);
	}

	private void OnBackpackItemNumChangeNotify(int id, object param)
	{
		// The event parameter must be a boxed uint item id, or the cast throws.
		uint num = (uint)param;
		if (_propsInfo != null && num == _propsInfo.itemId)
		{
			SetTorpedoCount();
		}
	}

	private void SetTorpedoCount()
	{
		if (_propsInfo != null)
		{
			_txtCount.text = _propsInfo.itemNum.ToString();
		}
	}

	private void SetTorpedoIcon()
	{
		if (_propsInfo != null)
		{
			ImageEx.setPic(_imgTorpedo, "Atlas/Shop/Shop", _propsInfo.itemIcon);
		}
	}

	/// <summary>
	/// Selection is forwarded only when the toggle turns on, an item is set and a handler is
	/// attached.
	/// </summary>
	private void OnToggChange(bool isOn)
	{
		if (isOn && _propsInfo != null && OnToggleSelectedChange != null)
		{
			OnToggleSelectedChange(_propsInfo);
		}
	}
}
