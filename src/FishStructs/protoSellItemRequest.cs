/*
 * Builds a sell-item request: the constructor stamps protocol_id with SELL_ITEM_REQUEST, and
 * packData writes uin, itemTypeId and num between header and tail, which getData reads back in the
 * same order.
 */
using System;

namespace FishStructs
{
    public class protoSellItemRequest : MsgHead
    {
        public protoSellItemRequest()
        {
            protocol_id = (uint)MsgType.SELL_ITEM_REQUEST;
        }

        public UInt32 uin;
        public UInt32 itemTypeId;
        public UInt32 num;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);
            ba.write(itemTypeId);
            ba.write(num);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref uin);
            ba.read(ref itemTypeId);
            ba.read(ref num);
        }
    }
}
