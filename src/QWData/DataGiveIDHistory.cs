/*
 * Keeps a most-recent-first list of at most five give targets, each a uin and nickname, stored as
 * a JSON array under the "GiveUinKey" setting. AddGiveUinItem moves or adds an entry to the front,
 * trims the list and saves it. Read rebuilds the list on Init and OnLogin, and OnLogout empties it
 * in memory only.
 */
using LitJson;
using QWData;
using static QWLib.Utility;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QWData
{
public class DataGiveIDHistory : DataModule<DataGiveIDHistory>
{
	public class UserInfo
	{
		public uint giveUin;
		public string giveNick;
	}

	private List<UserInfo> _giveUinList = new List<UserInfo>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Init()
	{
		Clear();
		Read();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void Clear()
	{
		base.Clear();
		_giveUinList.Clear();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public UserInfo GetUser(uint giveUin)
	{
		foreach (var user in _giveUinList)
		{
			if (giveUin == user.giveUin)
			{
				return user;
			}
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddGiveUinItem(uint giveUin, string giveNick)
	{
		// An existing entry keeps its stored nickname, so giveNick is used only for a new entry.
		var info = GetUser(giveUin);
		if(info.IsNullOrDestroyed())
		{
			info = new UserInfo();
			info.giveUin = giveUin;
			info.giveNick = giveNick;
		}
		// Removing first turns a repeat into a move: uins [7, 3, 9] plus 9 become [9, 7, 3].
		_giveUinList.Remove(info);

		_giveUinList.Insert(0, info);

		if (_giveUinList.Count > 5)
		{
			_giveUinList.RemoveRange(5, _giveUinList.Count - 5);
		}
		Save();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public List<UserInfo> GetUserInfoList()
	{
		return _giveUinList;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Save()
	{
		QWLib.Utility.SettingTool.DeleteKey("GiveUinKey");
		int index = 0;
		LitJson.JsonData jsData = new LitJson.JsonData();
		foreach (var userInfo in _giveUinList)
		{
			LitJson.JsonData inData = new LitJson.JsonData();
			inData["index"] = index++;
			// LitJson has no uint conversion, so the uin is stored as long.
			inData["giveUin"] = (long)userInfo.giveUin;
			inData["giveNick"] = userInfo.giveNick;
			jsData.Add(inData);
		}

		QWLib.Utility.SettingTool.Save("GiveUinKey", jsData.ToJson());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Read()
	{
		_giveUinList.Clear();
		string giveUinKey = QWLib.Utility.SettingTool.ReadString("GiveUinKey", string.Empty);
		if (giveUinKey.IsNullOrEmpty())
		{
			return;
		}

		int index;
		LitJson.JsonData data = giveUinKey.ToJsonData();
		UserInfo userInfo = new UserInfo();
		if (data.IsNullOrDestroyed())
		{
			return;
		}
		foreach (LitJson.JsonData jsData in data)
		{
			userInfo.giveUin = jsData.GetUInt("giveUin");
			index = jsData.GetInt("index");
			userInfo.giveNick = jsData.GetString("giveNick");
			// A skipped entry reuses the same object, and a new one is made only after an insert,
			// so list items are never shared.
			if (userInfo.giveUin == 0 || userInfo.giveNick == string.Empty)
			{
				continue;
			}
			// The clamp keeps Insert in range: stored index 4 with two entries loaded goes to
			// position 2.
			_giveUinList.Insert(Math.Min(Math.Max(index, 0), _giveUinList.Count), userInfo);
			userInfo = new UserInfo();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnLogout()
	{
		base.OnLogout();

		Clear();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void OnLogin()
	{
		base.OnLogin();

		Read();
	}
}
}
