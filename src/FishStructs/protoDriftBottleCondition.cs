/*
 * Request and response for drift bottle conditions. The request sends one uint uin under a
 * protocol id set in its constructor. The response returns eight numeric fields, two uint then six
 * int, which packData and getData must handle in one identical sequence.
 */
namespace FishStructs
{
    public class protoDriftBottleConditionRequest : MsgHead
    {
        public protoDriftBottleConditionRequest()
        {
            protocol_id = (uint)MsgType.PROTO_DRIFTBOTTLE_CONDITION_REQUEST;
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

    public class protoDriftBottleConditionResponse : MsgHead
    {
        /// <summary>
        /// vip and totalRecharge are unsigned while the six limits and counters after them are
        /// signed, so each write and read picks the matching overload.
        /// </summary>
        public uint vip;
        public uint totalRecharge;
        public int maxBottleCount;
        public int curBottleCount;
        public int maxErrCount;
        public int curErrCount;
        public int duration;
        public int maxChangePwdCount;
        public protoDriftBottleConditionResponse()
        {
        }

        public protoDriftBottleConditionResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(vip);
            ba.write(totalRecharge);
            ba.write(maxBottleCount);
            ba.write(curBottleCount);
            ba.write(maxErrCount);
            ba.write(curErrCount);
            ba.write(duration);
            ba.write(maxChangePwdCount);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            // The field order here mirrors packData exactly; inserting or moving one field shifts
            // every later value on decode.
            getHeader(ba);
            ba.read(ref vip);
            ba.read(ref totalRecharge);
            ba.read(ref maxBottleCount);
            ba.read(ref curBottleCount);
            ba.read(ref maxErrCount);
            ba.read(ref curErrCount);
            ba.read(ref duration);
            ba.read(ref maxChangePwdCount);
        }
    }
}
