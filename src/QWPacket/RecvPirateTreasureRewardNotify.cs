/*
 * Handles a treasure reward packet: OnRecv decodes the payload, copies its uin and coin into a new
 * PirateTreasureRewardInfo, and broadcasts that object through EventSystem under
 * RecvTreasureRewardNotify.
 */
using FishStructs;
using QWLib;
using QWData;

namespace QWPacket
{
  public class RecvPirateTreasureRewardNotify : RecvMsgBase
    {
        public RecvPirateTreasureRewardNotify()
        {
        }

        protected override bool OnRecv()
        {
            protoPirateshipTreasureFishSync temp = new protoPirateshipTreasureFishSync(msgdata);
            PirateTreasureRewardInfo data = new PirateTreasureRewardInfo();
            data.SetData(temp.uin, (int)temp.coin);
            EventSystem.SendEvent(Event_PirateShip.RecvTreasureRewardNotify, data);
            return true;       
        }
    }
}
