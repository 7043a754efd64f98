/*
 * Request and response for making a drift bottle. The request, whose constructor sets its protocol
 * id, sends a counted list of bottle items followed by a password. The response returns a result
 * code and a string id. Both sides write and read their fields in one matched sequence.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoDriftBottleMakeRequest : MsgHead
    {
        public protoDriftBottleMakeRequest()
        {
            protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_MAKE_REQUEST;
        }

        public List<BottleItemInfo> vecBottleItem = new List<BottleItemInfo>();
        public string pwd;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The uint count tells the reader how many type, id and num triples come before pwd;
            // an empty list writes 0 and then pwd directly.
            uint _count = (uint)vecBottleItem.Count;
            ba.write(_count);
            foreach (var item in vecBottleItem)
            {
                ba.write(item.type);
                ba.write(item.id);
                ba.write(item.num);
            }
            ba.write(pwd);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint _count = 0;
            ba.read(ref _count);
            for (uint _i = 0; _i < _count; _i++)
            {
                var item = new BottleItemInfo();
                ba.read(ref item.type);
                ba.read(ref item.id);
                ba.read(ref item.num);
                vecBottleItem.Add(item);
            }
            // pwd is read only after every item, since packData writes it after the list.
            ba.read(ref pwd);
        }
    }

    public class protoDriftBottleMakeResponse : MsgHead
    {
        public int result;
        public string id;

        public protoDriftBottleMakeResponse()
        {
        }

        public protoDriftBottleMakeResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(id);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref id);
        }
    }
}
