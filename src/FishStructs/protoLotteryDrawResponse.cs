/*
 * Response message of eight fields that packData emits in declaration order between header and
 * tail, and that getData reads back in the same order after the header.
 */
namespace FishStructs
{
    public class protoLotteryDrawResponse : MsgHead
    {
        public int result;

        public uint actiId;

        public uint rewardId;

        public uint nextCostType;

        public uint nextCost;

        public uint rechargeId;

        public uint rewardIdEx;

        public string reserve2;

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // result is an int while the ids and costs are uint, so each write picks the ByteArray
            // overload for its own C# type; changing a field's type changes what goes on the wire.
            ba.write(this.result);
            ba.write(this.actiId);
            ba.write(this.rewardId);
            ba.write(this.nextCostType);
            ba.write(this.nextCost);
            ba.write(this.rechargeId);
            ba.write(this.rewardIdEx);
            ba.write(this.reserve2);
            this.packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            // This sequence mirrors packData field for field; adding a field to one method but not
            // the other shifts every later value.
            ba.read(ref this.result);
            ba.read(ref this.actiId);
            ba.read(ref this.rewardId);
            ba.read(ref this.nextCostType);
            ba.read(ref this.nextCost);
            ba.read(ref this.rechargeId);
            ba.read(ref this.rewardIdEx);
            ba.read(ref this.reserve2);
        }
    }
}
