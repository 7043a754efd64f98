/*
 * Carries a UInt32 result followed by two strings, token and desc, and can be built straight from
 * received bytes.
 */
using System;

namespace FishStructs
{
    public class protoRspGetUploadToken : MsgHead //主消息-赌场
    {
        // 返回值
        public UInt32 result;
        public String token;
        public String desc;

        public protoRspGetUploadToken()
        {
        }

        /// <summary>
        /// Chains to the empty constructor, then wraps data in a ByteArray and parses it at once,
        /// so the object comes back already filled from the header onward.
        /// </summary>
        public protoRspGetUploadToken(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(result);
            ba.write(token);
            ba.write(desc);

            packTail(ba);
        }

        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            ba.read(out result);
            ba.read(out token);
            ba.read(out desc);
        }
    }
}
