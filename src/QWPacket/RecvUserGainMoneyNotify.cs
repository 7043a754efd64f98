/*
 * Runs only while the DIAMOND switch is on: the money is added to gainMoney only when the uin is
 * the local player's, but FishDiamondEffectNotify is raised for any player.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
	//获得特别金币
	public class RecvUserGainMoneyNotify : RecvMsgBase
	{
		protected override bool OnRecv()
		{
			if (DataModule<DataSwitch>.Instance.SwitchFlag(SwitchDefine.DIAMOND, false))
			{
				protoUserGainMoneyNotify protoUserGainMoneyNotify = new protoUserGainMoneyNotify(msgdata);
				if (DataModule<DataUser>.Instance.uin == protoUserGainMoneyNotify.uin)
				{
					DataModule<DataGame>.Instance.gainMoney += protoUserGainMoneyNotify.money;
				}
				EventSystem.SendEvent(Event_GAME.FishDiamondEffectNotify, protoUserGainMoneyNotify);
			}
			return base.OnRecv();
		}
	}
}
