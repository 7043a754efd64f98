/*
 * Holds a red point status reply with one UInt32 result, packed between header and tail and read
 * back after the header.
 */
using System;

namespace FishStructs
{

    public class protoSetRedPointStatusResponse : MsgHead
    {
        public UInt32 result;

        public protoSetRedPointStatusResponse()
        {
        }

        /// <summary>
        /// Parses the given bytes on construction through getData.
        /// </summary>
        public protoSetRedPointStatusResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
        }
    }
}
