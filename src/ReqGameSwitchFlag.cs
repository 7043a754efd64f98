using FishStructs;
using QWLib;
using UnityEngine;
using static Log;

/// <summary>
/// 游戏服获取所有开关状态
/// </summary>
public class ReqGameSwitchFlag : ReqMsgBase
{
    public void req()
    {
		// This request carries no body, only the target server.
		Send (ServerType.GAME_SERVER);
    }
}
