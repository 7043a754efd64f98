/*
 * Verification request carrying a country code, a number, a source, a channel and two reserved
 * fields. packData writes them between the header and the tail, and getData reads them after the
 * header in the same order.
 */
namespace FishStructs
{
    public class protoRegisterVerifyRequest : MsgHead
    {
        public uint countryCode;//Required
        public string msisdn;//Required
        public uint source;//Required 1 is samsung, 2. BgModem, 3. android, 4 ios
        public string channel;//Required Channel, marketplace, download channel or register url
        public uint reverse1;
        /// <summary>
        /// Unlike reverse2 in the register request, this field has no default, so it stays null
        /// unless it is set before packing.
        /// </summary>
        public string reverse2;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(countryCode);

            ba.write(msisdn);

            ba.write(source);

            ba.write(channel);

            ba.write(reverse1);

            ba.write(reverse2);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref countryCode);

            ba.read ( ref msisdn );

            ba.read(ref source);

            ba.read(ref channel);

            ba.read(ref reverse1);

            ba.read(ref reverse2);
        }
    }
}
