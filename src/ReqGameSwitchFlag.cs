/*
 * The game server's switch request. The constructor fills version, channel and source from
 * ClientInfo into msg, so the values are fixed at creation and req only sends it.
 */
using FishStructs;
using QWLib;
using UnityEngine;

/// <summary>
/// 游戏服获取所有开关状态
/// </summary>
public class ReqGameSwitchFlag : ReqMsgBase
{
    public ReqGameSwitchFlag()
    {
        GameSvrSwitchRequest req = new GameSvrSwitchRequest();
        req.source = Singleton<ClientInfo>.Instance.source;
        req.channel = Singleton<ClientInfo>.Instance.channel;
        req.version = Singleton<ClientInfo>.Instance.verCode;
        msg = req;
    }

    public void req()
    {
		Send (ServerType.GAME_SERVER);
    }
}
