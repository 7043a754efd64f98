/*
 * Request carrying one uin. The constructor sets protocol_id to QUERY_VIPFISHREWARD_REQUEST, so
 * each new instance has that type before it is packed.
 */
namespace FishStructs
{
    public class QueryVipFishRewardRequest : MsgHead
    {
        public QueryVipFishRewardRequest()
        {
            protocol_id = (uint)MsgType.QUERY_VIPFISHREWARD_REQUEST;
        }

        public uint uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}
