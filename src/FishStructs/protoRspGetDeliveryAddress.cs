/*
 * Carries four strings, phoneNum, postCode, address and name, written after the header and read
 * back in that same sequence.
 */
using System;

namespace FishStructs
{
    public class protoRspGetDeliveryAddress : MsgHead //主消息-赌场
    {
        // 收手机号
        public String phoneNum;
        // 邮政编码
        public String postCode;
        // 详细地址
        public String address;
        // 收件姓名
        public String name;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(phoneNum);
            ba.write(postCode);
            ba.write(address);
            ba.write(name);

            packTail(ba);
        }

        /// <summary>
        /// Reading follows the write order exactly; since all four fields are strings, a mismatch
        /// would not fail but would put each value into the wrong field.
        /// </summary>
        public override void getData(ByteArray ba) 
        {
            getHeader(ba);

            ba.read(out phoneNum);
            ba.read(out postCode);
            ba.read(out address);
            ba.read(out name);
        }
    }
}
