/*
 * Tracks whether the H5 fishing game is enabled and launches it in a web window. The function-list
 * response and open notifications set DataH5Game.H5GameStatus and raise OnRecvH5GameFunc, and
 * ReqH5GameFunc asks the game server for that list. ReqFishingCond queries launch conditions over
 * HTTP. When payment is needed, it stores the cost and limit lists and shows a prompt whose OK
 * button runs OnConfirm. Otherwise it goes straight to OpenFishingGame, which fetches the game URL
 * and opens H5GameWindow. Logout, and a connection failure on a server with nType 0, send
 * NotifyCloseH5Game.
 */
using FishStructs;
using LitJson;
using QWData;
using QWLib;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using ValbeRo;

/// <summary>
/// Reads the function-list response and derives the open or closed status from entry 9000005.
/// </summary>
public class RecvH5GameFunc : RecvMsgBase
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public RecvH5GameFunc()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override bool OnRecv()
	{
		protoFunctionResponse protoFunctionResponse = new protoFunctionResponse(this.msgdata);
		uint num = 9000005u;
		// Reset first, so a response without entry 9000005 leaves the status Close; in that case
		// no event is sent either.
		DataModule<DataH5Game>.Instance.H5GameStatus = emH5GameStatus.Close;
		for (int i = 0; i < protoFunctionResponse.vecFunction.Count; i++)
		{
			FunctionInfo functionInfo = protoFunctionResponse.vecFunction[i];
			if (functionInfo.id == num)
			{
				// Any status other than 1 keeps the Close set above.
				if (functionInfo.status == 1)
				{
					DataModule<DataH5Game>.Instance.H5GameStatus = emH5GameStatus.Open;
				}
				EventSystem.SendEvent(Event_UI.OnRecvH5GameFunc, null);
			}
		}
		return true;
	}
}
/// <summary>
/// Handles a push notice of opened functions; it can only switch the status to Open, never back to
/// Close.
/// </summary>
public class RecvFunctionOpenNotify : RecvMsgBase
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public RecvFunctionOpenNotify()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected override bool OnRecv()
	{
		protoFunctionOpenNotify protoFunctionOpenNotify = new protoFunctionOpenNotify(this.msgdata);
		uint num = 9000005u;
		for (int i = 0; i < protoFunctionOpenNotify.vecId.Count; i++)
		{
			if (protoFunctionOpenNotify.vecId[i] == num)
			{
				DataModule<DataH5Game>.Instance.H5GameStatus = emH5GameStatus.Open;
				EventSystem.SendEvent(Event_UI.OnRecvH5GameFunc, null);
			}
		}
		return true;
	}
}
public class ReqH5GameFunc : ReqMsgBase
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public ReqH5GameFunc()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void req()
	{
		protoFunctionRequest protoFunctionRequest = new protoFunctionRequest();
		protoFunctionRequest.uin = DataModule<DataUser>.Instance.uin;
		protoFunctionRequest.type = 1003u;
		this.Send(protoFunctionRequest, ServerType.GAME_SERVER);
	}
}

namespace QWLib
{
	public class H5GameManager : MonoManagerBase<H5GameManager, IH5GameManager>, IH5GameManager
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public H5GameManager()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReqH5GameFunc()
		{
			// Builds the request, filled with the current uin and type 1003, and sends it to the
			// game server.
			ReqMsgBase.GetNewItem<ReqH5GameFunc>().req();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReqFishingCond()
		{
			// The wait window's 10-second timeout matches the 10-second HTTP timeout below.
			WaitWindow.Instance.show(10f, false, null);
			HttpGetMode httpGetMode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetQueryFishingConditionUrl(), string.Empty);
			httpGetMode.AddCommonParam();
			string url = httpGetMode.GetUrl(true);
			SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, new onHttpCallback(this.OnQueryFishingCondCallback));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnQueryFishingCondCallback(HttpResult ret, string result)
		{
			if (ret != HttpResult.Succ || result.IsNullOrEmpty())
			{
				return;
			}
			JsonData jsonData = result.ToJsonData();
			if (jsonData == null)
			{
				return;
			}
			string code = jsonData.GetString("code");
			if (!ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
			{
				return;
			}
			// A pay value other than 1 skips the cost prompt and launches directly.
			if (jsonData.GetInt("pay") != 1)
			{
				this.OpenFishingGame();
				return;
			}
			// Both lists are cleared before refilling so entries from an earlier query don't pile
			// up; if cost or limit is missing or not an array, its list stays empty and OnConfirm
			// has nothing to check there.
			DataModule<DataH5Game>.Instance.costList.Clear();
			DataModule<DataH5Game>.Instance.limitList.Clear();
			JsonData costData = jsonData.GetJsonData("cost");
			if (!costData.IsNullOrDestroyed() && costData.IsArray)
			{
				for (int i = 0; i < costData.Count; i++)
				{
					CurrencyData currencyData = new CurrencyData();
					currencyData.currency = new Currency((uint)costData[i].GetInt("type"));
					currencyData.num = costData[i].GetInt("value");
					DataModule<DataH5Game>.Instance.costList.Add(currencyData);
				}
			}
			JsonData limitData = jsonData.GetJsonData("limit");
			if (!limitData.IsNullOrDestroyed() && limitData.IsArray)
			{
				for (int j = 0; j < limitData.Count; j++)
				{
					CurrencyData currencyData2 = new CurrencyData();
					currencyData2.currency = new Currency((uint)limitData[j].GetInt("type"));
					currencyData2.num = limitData[j].GetInt("value");
					DataModule<DataH5Game>.Instance.limitList.Add(currencyData2);
				}
			}
			string prompt = jsonData.GetString("prompt");
			// Each '#' in the server text becomes a line break, so "A#B" shows as two lines.
			prompt = prompt.Replace("#", "\r\n");
			// Cancel has no callback; only OK continues to the cost check.
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.Cancel, LanguageManager.getValueEx(2012), null);
			MessageNotify.Instance.setButton(MessageNotify.ButtonType.OK, LanguageManager.getValueEx(2013), new Action(this.OnConfirm));
			MessageNotify.Instance.showNotify(prompt, string.Empty, false, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnConfirm()
		{
			// Cost entries are checked before limit entries, and the first one not met shows its
			// own message and stops the launch.
			foreach (CurrencyData currencyData in DataModule<DataH5Game>.Instance.costList)
			{
				if (!currencyData.IsEnough())
				{
					MessageNotify.Instance.showMessageNotify(currencyData.GetNotEnoughMsg(), null);
					return;
				}
			}
			foreach (CurrencyData currencyData2 in DataModule<DataH5Game>.Instance.limitList)
			{
				if (!currencyData2.IsEnough())
				{
					MessageNotify.Instance.showMessageNotify(currencyData2.GetNotEnoughMsg(), null);
					return;
				}
			}
			this.OpenFishingGame();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenFishingGame()
		{
			WaitWindow.Instance.show(10f, false, null);
			HttpGetMode httpGetMode = new HttpGetMode(ManagerBase<URLManager, IURLManager>.Instance.GetFishingUrl(), string.Empty);
			httpGetMode.AddCommonParam();
			string url = httpGetMode.GetUrl(true);
			SingletonMonoBehaviorAutoCreateNoDestroy<HttpClientManager>.Instance.reqHttpGet(url, 10f, new onHttpCallback(this.OnQueryFishingUrlCallback));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnQueryFishingUrlCallback(HttpResult ret, string result)
		{
			// Starts with the localized fallback; it is cleared only when a usable URL arrives.
			// With a success code but an empty or non-http URL, the fallback is shown. With a
			// failure code, a non-empty server msg replaces the fallback.
			string message = LanguageManager.getValueEx(2071);
			if (ret == HttpResult.Succ && !result.IsNullOrEmpty())
			{
				JsonData jsonData = result.ToJsonData();
				if (jsonData != null)
				{
					string code = jsonData.GetString("code");
					if (ErrorCodeDefine.SUCCESS_CODE_STR.Equals(code))
					{
						string url = jsonData.GetString("url");
						if (!url.IsNullOrEmpty() && url.StartsWith("http"))
						{
							message = string.Empty;
							this.ShowH5Game(url);
						}
					}
					else
					{
						string msg = jsonData.GetString("msg");
						if (!msg.IsNullOrEmpty())
						{
							message = msg;
						}
					}
				}
			}
			// The wait window is hidden here only on the error path.
			if (!message.IsNullOrEmpty())
			{
				WaitWindow.Instance.hide();
				MessageNotify.Instance.showMessageNotify(message, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ShowH5Game(string url)
		{
			// Repeats the callback's URL check and returns false without opening anything.
			if (url.IsNullOrEmpty() || !url.StartsWith("http"))
			{
				return false;
			}
			// Opens the game window with the URL, closing all other windows.
			WindowManager.AddWindow<H5GameWindow>(CreateWinMode.CloseAllWin, false, true, url);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CloseGameWebView()
		{
			EventSystem.SendEvent(Event_UI.NotifyCloseH5Game, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnConnectFailed(ServInfo serv)
		{
			base.OnConnectFailed(serv);
			Debug.Log("CloseGameWebView onConnectFailed");
			// Only a failure on a server whose nType is 0 closes the game view; other servers get
			// just the base handling.
			if (serv.nType == 0)
			{
				CloseGameWebView();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnLogout()
		{
			base.OnLogout();
			Debug.Log("CloseGameWebView onLogout");
			// Logout always closes the game view, after the base logout handling.
			CloseGameWebView();
		}
	}
}
