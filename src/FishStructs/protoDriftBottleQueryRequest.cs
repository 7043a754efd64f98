/*
 * Query request for a drift bottle, with a protocol id set in its constructor. packData writes one
 * string id between the header and the tail, and getData reads the header and the id back.
 */
namespace FishStructs
{
    public class protoDriftBottleQueryRequest : MsgHead
    {
        public protoDriftBottleQueryRequest()
        {
            protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_QUERY_REQUEST;
        }

        public string id;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(id);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref id);
        }
    }
}
