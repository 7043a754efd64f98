/*
 * Response message with a uint result followed by the customer and serviceTime strings, written
 * between header and tail and read back in the same order.
 */
namespace FishStructs
{
    public class protoNewCustomerResponse : MsgHead
    {
        public uint result;

        public string customer;

        public string serviceTime;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // result is unsigned here, unlike the int result of the lottery draw response.
            ba.write(this.result);
            ba.write(this.customer);
            ba.write(this.serviceTime);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.customer);
            ba.read(ref this.serviceTime);
        }
    }
}
