/*
 * Response message of seven fields, which packData writes in declaration order between header and
 * tail and getData reads back in that order after the header.
 */
namespace FishStructs
{
    public class protoMoneyTreeRuleResponse : MsgHead
    {
        public long costCoin;

        public uint costCoinRate;

        public uint gainCoinRate;

        public uint gainCoinOneTimes;

        public uint minCoin;

        public int reserve1;

        public string reserve2;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // costCoin is a long, the only 64-bit field here, so its write uses the long overload
            // while the rates and minCoin use the uint one.
            ba.write(this.costCoin);
            ba.write(this.costCoinRate);
            ba.write(this.gainCoinRate);
            ba.write(this.gainCoinOneTimes);
            ba.write(this.minCoin);
            ba.write(this.reserve1);
            ba.write(this.reserve2);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            // Any change to this sequence must be mirrored in packData, or later fields are read
            // from the wrong position.
            ba.read(ref this.costCoin);
            ba.read(ref this.costCoinRate);
            ba.read(ref this.gainCoinRate);
            ba.read(ref this.gainCoinOneTimes);
            ba.read(ref this.minCoin);
            ba.read(ref this.reserve1);
            ba.read(ref this.reserve2);
        }
    }
}
