/*
 * Switches between two lists of gift records, received and sent. Each list has its own table and
 * its own "no data" text. Toggles and OnEnable ask PropsManager for records of one type. The reply
 * comes back as the recvPresentBarbetteRecordNotify event, and PresentBarbetteRecordNotify sends
 * it to the table that matches the reply's recordType. The handler is registered in OnEnable
 * before the first request is sent, so the reply has a listener waiting. It is removed in
 * OnDisable, so the panel ignores replies while hidden.
 */
using QWData;
using QWLib;
using UnityEngine;
using UnityEngine.UI;

public class TorpedoGiveRecordPanel : QWMonoBehaviour
{
	private Toggle _toggReceive;
	private Toggle _toggSend;
	private GameObject _goReceiveNoData;
	private GameObject _goSendNoData;
	private UITable _tableReceive;
	private UITable _tableSend;

	private void Awake()
	{
		_tableReceive = UITools.findChild<UITable>(_transform, "ReceivedView/Content");
		_tableReceive.SetItemPrefab("UIItem/TorpedoGiveRecordCell", "TorpedoGiveRecordCell");
		_tableSend = UITools.findChild<UITable>(_transform, "SendView/Content");
		_tableSend.SetItemPrefab("UIItem/TorpedoGiveRecordCell", "TorpedoGiveRecordCell");
		_goReceiveNoData = _transform.Find("ReceivedView/Text").gameObject;
		_goSendNoData = _transform.Find("SendView/Text").gameObject;
		_toggSend = UITools.findChild<Toggle>(_transform, "ToggGroup/ToggSend");
		_toggSend.onValueChanged.AddListener(OnToggSendValueChange);
		_toggReceive = UITools.findChild<Toggle>(_transform, "ToggGroup/ToggReceived");
		_toggReceive.onValueChanged.AddListener(OnToggReceiveValueChange);
		// This logs the same event as selecting the receive toggle, once when the panel first
		// wakes.
		ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020018);
	}

	private void OnEnable()
	{
		base.Register(Event_UI.recvPresentBarbetteRecordNotify, PresentBarbetteRecordNotify);
		// Whichever toggle is on when the panel is shown decides which record list is fetched
		// again.
		if (_toggReceive.isOn)
		{
			MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentRecord(PresentRecodeType.Type_Receive);
		}
		else
		{
			MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentRecord(PresentRecodeType.Type_Give);
		}
	}

	/// <summary>
	/// Both toggle handlers act only when switched on. The off call from the other toggle in the
	/// group does nothing, so each switch sends one request and logs one event.
	/// </summary>
	private void OnToggReceiveValueChange(bool isOn)
	{
		if (isOn)
		{
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020018);
			MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentRecord(PresentRecodeType.Type_Receive);
		}
	}

	private void OnToggSendValueChange(bool isOn)
	{
		if (isOn)
		{
			ManagerBase<TrackEventManager, ITrackEventManager>.Instance.TrackEventTorpedo(TrackEventID.ID_9020017);
			MonoManagerBase<PropsManager, IPropsManager>.Instance.ReqPresentRecord(PresentRecodeType.Type_Give);
		}
	}

	/// <summary>
	/// A reply fills only the table for its own type and leaves the other untouched. An empty list
	/// hides the table and shows the no-data text. ShowTable still gets an empty array in that
	/// case.
	/// </summary>
	private void PresentBarbetteRecordNotify(int id, object param)
	{
		PresentPropsInfo presentPropsInfo = (PresentPropsInfo)param;
		if (presentPropsInfo.recordType == PresentRecodeType.Type_Receive)
		{
			_tableReceive.gameObject.SetActive(presentPropsInfo.infoList.Count != 0);
			_goReceiveNoData.SetActive(presentPropsInfo.infoList.Count == 0);
			_tableReceive.ShowTable(presentPropsInfo.infoList.ToArray());
		}
		else if (presentPropsInfo.recordType == PresentRecodeType.Type_Give)
		{
			_tableSend.gameObject.SetActive(presentPropsInfo.infoList.Count != 0);
			_goSendNoData.SetActive(presentPropsInfo.infoList.Count == 0);
			_tableSend.ShowTable(presentPropsInfo.infoList.ToArray());
		}
	}

	private void OnDisable()
	{
		QWLib.EventSystem.UnRegisterEvent(Event_UI.recvPresentBarbetteRecordNotify, PresentBarbetteRecordNotify);
	}
}
