/*
 * Request and response for changing a drift bottle password. The request constructor stamps its
 * protocol id, and the request carries a bottle id and a new password as two strings. The response
 * carries a result code and a remaining change count, and its byte[] constructor decodes a
 * received buffer immediately.
 */
namespace FishStructs
{
    public class protoDriftBottleChangePwdRequest : MsgHead
    {
        public protoDriftBottleChangePwdRequest()
        {
            protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_CHANGEPWD_REQUEST;
        }

        public string id;
        public string pwd;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // id must be written before pwd to match the read order in getData.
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

    public class protoDriftBottleChangePwdResponse : MsgHead
    {
        public int result;
        public int leftChangePwdCount;
        public protoDriftBottleChangePwdResponse()
        {
        }

        public protoDriftBottleChangePwdResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(leftChangePwdCount);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref leftChangePwdCount);
        }
    }
}
