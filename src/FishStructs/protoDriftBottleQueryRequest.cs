namespace FishStructs
{
    public class protoDriftBottleQueryRequest : MsgHead
    {
        public string id;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // The request carries only id, so getData reads back a single string.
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
