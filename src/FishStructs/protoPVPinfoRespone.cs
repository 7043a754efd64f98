/*
 * Carries nine uints between header and tail: uin, three minimum limits, coinPerIntegral,
 * minBetting, maxBetting, remainTotalBetting and Fees. packData and getData both walk them in one
 * fixed sequence, so each field's position in that sequence defines where it sits on the wire.
 */
using System.Runtime.CompilerServices;
namespace FishStructs
{
    public class protoPVPinfoRespone : MsgHead
    {
        public uint uin;

        public uint limitVipMin;

        public uint limitLevelMin;

        public uint limitTotalRechargeMin;

        public uint coinPerIntegral;

        public uint minBetting;

        public uint maxBetting;

        public uint remainTotalBetting;

        public uint Fees;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(limitVipMin);
            ba.write(limitLevelMin);
            ba.write(limitTotalRechargeMin);
            ba.write(coinPerIntegral);
            ba.write(minBetting);
            ba.write(maxBetting);
            ba.write(remainTotalBetting);
            ba.write(Fees);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // The nine reads mirror packData's writes one for one; swapping any two would silently
            // assign values to the wrong fields, since all nine are uints.
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref limitVipMin);
            ba.read(ref limitLevelMin);
            ba.read(ref limitTotalRechargeMin);
            ba.read(ref coinPerIntegral);
            ba.read(ref minBetting);
            ba.read(ref maxBetting);
            ba.read(ref remainTotalBetting);
            ba.read(ref Fees);
        }
    }
}
