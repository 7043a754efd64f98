/*
 * Holds a sell-item reply made of a signed result plus a currency type and value, packed and read
 * in that order between the MsgHead header and tail.
 */
using System;

namespace FishStructs
{
    public class protoSellItemResponse : MsgHead
    {
        public Int32 result;
        public UInt32 currencyType;
        public UInt32 currencyValue;

        public protoSellItemResponse()
        {
        }

        /// <summary>
        /// Decodes the given buffer right away, so the fields are filled from data on construction.
        /// </summary>
        public protoSellItemResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);
            ba.write(currencyType);
            ba.write(currencyValue);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref result);
            ba.read(ref currencyType);
            ba.read(ref currencyValue);
        }
    }
}
