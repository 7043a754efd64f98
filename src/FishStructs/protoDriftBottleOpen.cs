/*
 * Request and response for opening a drift bottle. The request sends a bottle id and a password as
 * strings under a protocol id set in its constructor. The response returns a result code, a
 * remaining error count and a counted list of bottle items, and its byte[] constructor decodes a
 * received buffer at once.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class protoDriftBottleOpenRequest : MsgHead
    {
        public protoDriftBottleOpenRequest()
        {
            protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_OPEN_REQUEST;
        }

        public string id;
        public string pwd;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(id);
            ba.write(pwd);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref id);
            ba.read(ref pwd);
        }
    }

    public class protoDriftBottleOpenResponse : MsgHead
    {
        public int result;
        public int leftErrCount;
        public List<BottleItemInfo> vecBottleItem = new List<BottleItemInfo>();
        public protoDriftBottleOpenResponse()
        {
        }

        public protoDriftBottleOpenResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(leftErrCount);
            // The count goes after result and leftErrCount, so with three items the layout is
            // result, leftErrCount, 3, then nine item values.
            uint _count = (uint)vecBottleItem.Count;
            ba.write(_count);
            foreach(var item in vecBottleItem)
            {
                ba.write(item.type);
                ba.write(item.id);
                ba.write(item.num);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref leftErrCount);
            uint _count = 0;
            ba.read(ref _count);
            for (uint _i = 0; _i < _count; _i++)
            {
                var item = new BottleItemInfo();
                ba.read(ref item.type);
                ba.read(ref item.id);
                ba.read(ref item.num);
                // Items are appended, so entries already in vecBottleItem stay before the decoded
                // ones.
                vecBottleItem.Add(item);
            }
        }
    }
}
