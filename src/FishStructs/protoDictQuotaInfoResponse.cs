/*
 * Encodes and decodes a message holding a list of quota entries, each a type, value and point.
 * packData and getData use one fixed order for these fields. The byte[] constructor decodes a
 * received buffer at once.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoDictQuotaInfoResponse : MsgHead
    {
        public List<DictQuotaInfo> infoList = new List<DictQuotaInfo>();

        public protoDictQuotaInfoResponse()
        {
        }

        public protoDictQuotaInfoResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // A uint count comes before the entries, so two entries give 2 followed by six values.
            uint _count = (uint)infoList.Count;
            ba.write(_count);
            foreach (var item in infoList)
            {
                ba.write(item.type);
                ba.write(item.value);
                ba.write(item.point);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint _count = 0;
            ba.read(ref _count);
            for (uint _i = 0; _i < _count; _i++)
            {
                var item = new DictQuotaInfo();
                ba.read(ref item.type);
                ba.read(ref item.value);
                ba.read(ref item.point);
                // Appends, so any entries already in infoList stay ahead of the decoded ones.
                infoList.Add(item);
            }
        }
    }
}
