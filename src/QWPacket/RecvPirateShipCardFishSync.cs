/*
 * Handles an incoming card-fish sync packet: OnRecv decodes the received payload and passes its
 * uin, cardtype, cardnum and instFishId fields directly to PirateShipManager's
 * AsyncOtherGetCardFish.
 */
using FishStructs;
using QWData;
using QWLib;

namespace QWPacket
{
    public class RecvPirateShipCardFishSync : RecvMsgBase
    {
        public RecvPirateShipCardFishSync()
        {
        }

        protected override bool OnRecv()
        {
            // msgdata is inherited from RecvMsgBase and holds the raw bytes this packet decodes.
            protoPirateshipCardFishSync protoPirateshipCardFishSync = new protoPirateshipCardFishSync(msgdata);
            PirateShipManager.Instance.AsyncOtherGetCardFish(protoPirateshipCardFishSync.uin, protoPirateshipCardFishSync.cardtype, protoPirateshipCardFishSync.cardnum, protoPirateshipCardFishSync.instFishId);
            return true;
        }
    }
}
