/*
 * Response carrying nowtime as a long, then three uints (contiTimes, totalTimes and detail) after
 * the header; packData and getData handle them in that single order.
 */
namespace FishStructs
{
    public class protoQuerySignInRespone:MsgHead
    {
        public long nowtime;

        public uint contiTimes;

        public uint totalTimes;

        public uint detail;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(this.nowtime);
            ba.write(contiTimes);
            ba.write(this.totalTimes);
            ba.write(detail);
            packTail(ba);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            // nowtime is a long and goes through the long overloads of write and read, so both
            // sides must agree on this type or the uints after it are misread.
            ba.read(ref nowtime);
            ba.read(ref contiTimes);
            ba.read(ref totalTimes);
            ba.read(ref detail);
        }
    }
}
