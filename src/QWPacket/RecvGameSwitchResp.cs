/*
 * Handles the game server's switch reply by decoding msgdata and handing its flag list to
 * SwitchManager, which replaces the cached switches.
 */
using QWLib;
using FishStructs;



 namespace  QWPacket
{
	/// <summary>
	/// 游戏服通知开关
	/// </summary>
    public class RecvGameSwitchResp : RecvMsgBase
    {
        public RecvGameSwitchResp()
            :base()
        {
        }

        protected override bool OnRecv()
        {
			GameSvrSwitchRespone data = new GameSvrSwitchRespone(msgdata);
			SwitchManager.Instance.OnRecvSwitch(data.data.ToArray(),ServerType.GAME_SERVER);
            return true;
        }
    }
}
