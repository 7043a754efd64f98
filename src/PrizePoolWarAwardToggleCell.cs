/*
 * A tab toggle that, when switched on, shows the wait overlay and raises RefreshAwardList carrying
 * the RecordType set through SetTag; the window owning the list hides the overlay once it
 * rebuilds.
 */
using UnityEngine;
using Tacticsoft;
using UnityEngine.UI;
using QWData;

public class PrizePoolWarAwardToggleCell : UITableItemBase
{
	private Toggle _toggle;
	private RecordType _tag;
	void Awake()
	{
		_toggle = _transform.GetComponent<Toggle> ();
		_toggle.onValueChanged.AddListener (OnToggChange);
	}
	void OnToggChange(bool isOn)
	{
		// Switching off does nothing, so only the newly selected tab triggers a refresh.
		if (isOn == true) {
			WaitWindow.Instance.show(5f, false, null);
			QWLib.EventSystem.SendEvent(Event_PrizePoolWar.RefreshAwardList,_tag);
		}
	}

	public override void Clear ()
	{

	}

	public override void init (object data)
	{
	
	}

	public override void show ()
	{
	
	}

	public void SetTag(RecordType tag)
	{
		_tag = tag;
	}
}
