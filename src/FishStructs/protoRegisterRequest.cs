/*
 * Registration request message. The constructor stamps the register-request protocol id. packData
 * writes the header, the ten fields and a tail into a ByteArray. getData reads the header and then
 * the same fields back in the same order.
 */
namespace FishStructs
{
    public class protoRegisterRequest : MsgHead
    {
        public protoRegisterRequest()
        {
            // Tags every new instance as a register request, so callers do not have to set the
            // header's protocol id.
            protocol_id = (uint)MsgType.REGISTER_REQUEST;
        }

        public string msisdn;//Required, Usually mobile phone number
        public uint verifyCode;//Required
        public string password;//Required
        public string deviceId;//Required
        public uint source;//Required 1 is samsung, 2. BgModem, 3. android, 4 ios
        public string channel;//Required Channel, marketplace, download channel or register url
        public uint version;//Required 1 is first version
        public uint language;//Required 
        public uint reverse1;//reverse
        /// <summary>
        /// This is the only string field here with a default, so it starts as an empty string
        /// instead of null.
        /// </summary>
        public string reverse2 = "";//reverse

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(msisdn);

            ba.write(verifyCode);

            ba.write(password);

            ba.write(deviceId);

            ba.write(source);

            ba.write(channel);

            ba.write(version);

            ba.write(language);

            ba.write(reverse1);

            ba.write(reverse2);

            packTail(ba);
        }

        /// <summary>
        /// Fields must be read in exactly the order packData writes them. Reordering either side
        /// shifts every later field. No tail is read after reverse2.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref msisdn);

            ba.read(ref verifyCode);

            ba.read(ref password);

            ba.read(ref deviceId);

            ba.read(ref source);

            ba.read(ref channel);

            ba.read(ref version);

            ba.read(ref language);

            ba.read(ref reverse1);

            ba.read(ref reverse2);
        }

    }
}
