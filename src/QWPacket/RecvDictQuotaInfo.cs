/*
 * Parses a quota-info response and, when its first entry has type 6, copies that entry's value and
 * point into the mystery-shop exchange scale held in the shared data module.
 */
using QWLib;
using FishStructs;
using QWData;

namespace QWPacket
{
    public class RecvDictQuotaInfo : RecvMsgBase
    {
        public RecvDictQuotaInfo()
            : base()
        {

        }

        protected override bool OnRecv()
        {
            protoDictQuotaInfoResponse info = new protoDictQuotaInfoResponse(msgdata);

            // Only the first entry is read; an empty list leaves the exchange scale unchanged.
            if (info.infoList.Count > 0)
            {
                DictQuotaInfo tmp = info.infoList[0];

                if (tmp.type == 6)
                {
                    DataModule<DataMysteryShop>.Instance.ExchangeScale.value = tmp.value;                    
                    DataModule<DataMysteryShop>.Instance.ExchangeScale.point = tmp.point;
                }
            }

            return true;
        }
    }
}
