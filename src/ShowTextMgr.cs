/*
 * Gives other code one place to reach the game scene's text notifiers: ticket info, room name, VIP
 * entry, the "here" marker and energy. Awake finds each concrete manager at a fixed child path
 * under ShowNotifyMgr and stores it. The getters only return what Awake found, so they are unset
 * before Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

using QWLib;
using QWData;

/// <summary>
/// hereMgr, vipEnterMgr and energyMgr share the seat-aware interface, so callers can show text at a
/// given seat.
/// </summary>
public interface IShowTextMgr : IUIBase
{
	IShowTicketInfoMgr ticketInfoMgr { get; }
	IShowNotifyMgr roomNameMgr { get; }
	IShowSeatNotifyMgr vipEnterMgr { get; }
	IShowSeatNotifyMgr hereMgr { get; }
	IShowSeatNotifyMgr energyMgr { get; }
}

public class ShowTextMgr : MonoBehaviour, IShowTextMgr
{
	private IShowTicketInfoMgr _ticketInfoMgr;
	private IShowNotifyMgr _roomNameMgr;
	private IShowSeatNotifyMgr _vipEnterMgr;
	private IShowSeatNotifyMgr _hereMgr;
	private IShowSeatNotifyMgr _energyMgr;

	public IShowTicketInfoMgr ticketInfoMgr
	{
		get { return _ticketInfoMgr; }
	}
	public IShowNotifyMgr roomNameMgr
	{
		get { return _roomNameMgr; }
	}
	public IShowSeatNotifyMgr vipEnterMgr
	{
		get { return _vipEnterMgr; }
	}
	public IShowSeatNotifyMgr hereMgr
	{
		get { return _hereMgr; }
	}

	public IShowSeatNotifyMgr energyMgr
	{
		get { return _energyMgr; }
	}


	/// <summary>
	/// Each path must match the scene hierarchy; renaming or moving a child breaks the lookup for
	/// that manager.
	/// </summary>
	private void Awake()
	{
		
		_ticketInfoMgr = UITools.findChild<ShowTicketInfoMgr>(transform, "ShowNotifyMgr/ShowTicketInfoMgr");
		_roomNameMgr = UITools.findChild<ShowRoomNameMgr>(transform, "ShowNotifyMgr/ShowRoomNameMgr");
		_vipEnterMgr = UITools.findChild<ShowVipEnterMgr>(transform, "ShowNotifyMgr/ShowVipEnterMgr");
		_hereMgr = UITools.findChild<ShowHereMgr>(transform, "ShowNotifyMgr/ShowHereMgr");
		_energyMgr = UITools.findChild<ShowEnergyMgr>(transform, "ShowNotifyMgr/ShowEnergyMgr");		
	}
}
