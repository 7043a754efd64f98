/*
 * Stores the dole info from the server reply and acts on it: SetDoleInfo saves the remaining times
 * and money, then opens DoleWindow if any times remain, or otherwise calls GoCharge.
 */
using QWLib;
using UnityEngine;

public class DoleManager : ManagerBase<DoleManager, IDoleManager>, IDoleManager
{
	private int _times;

	private uint _money;

	public uint money
	{
		get
		{
			return _money;
		}
	}

	public int times
	{
		get
		{
			return _times;
		}
	}

	public override void Init()
	{
		base.Init();
		_times = 0;
		_money = 0u;
	}

	public void RequestDoleInfo()
	{
		QWPacket.ReqDoleInfo.sendRequest();
	}

	public void SetDoleInfo(uint times, uint money)
	{
		// The server count is taken from 4 and floored at zero, so 1 leaves 3 and 6 leaves 0.
		_times = Mathf.Max(4 - (int)times, 0);
		_money = money;
		ShowDoleInGame();
	}

	private void ShowDoleInGame()
	{
		if (_times > 0)
		{
			WindowManager.AddWindow<DoleWindow>(CreateWinMode.CloseCurWin, true, true, null);
		}
		else
		{
			MonoManagerBase<ObdalixManger, IObdalixManger>.Instance.GoCharge();
		}
	}
}
