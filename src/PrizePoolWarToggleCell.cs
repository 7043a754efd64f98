/*
 * A toggle cell for one activity type; switching it on moves the shared prize pool war data to
 * that type and requests its details.
 */
using DG.Tweening;
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PrizePoolWarToggleCell : UITableItemBase
{
	private Toggle _toggle;
	private OpActivityType _tag;
	private void Awake()
	{
		_toggle = _transform.GetComponent<Toggle>();
		_toggle.onValueChanged.AddListener(OnToggChange);
	}

	private void OnToggChange(bool isOn)
	{
		if (isOn)
		{
			// Turning on the tab of the type already selected sends no update or request.
			if (_tag == DataPrizePoolWar.Instance.opActivityType)
			{
				return;
			}
			DataPrizePoolWar.Instance.UpdateInfo(_tag);
			PrizePoolWarManager.Instance.ReqOpActiDetial();
		}
	}

	public override void Clear()
	{
	}

	public override void init(object data)
	{
	}

	public override void show()
	{
	}

	/// <summary>
	/// Until this is called, _tag holds the enum's default value.
	/// </summary>
	public void SetTag(OpActivityType tag)
	{
		_tag = tag;
	}
}
