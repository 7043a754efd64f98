/*
 * Builds a red point status request: the constructor stamps protocol_id with
 * CLEAR_RED_POINT_STATUS_REQUEST, and packData writes uin, type, id, status, clear flag and the
 * reserve string after the header, which getData reads back in that order.
 */
using System;

namespace FishStructs
{

    public class protoSetRedPointStatusRequest : MsgHead
    {
        public protoSetRedPointStatusRequest()
        {
            protocol_id = (uint)MsgType.CLEAR_RED_POINT_STATUS_REQUEST;
        }

        public UInt32 uin;
        //红点类型 ERedPointType
        public UInt32 redPointType;
        //红点Id 
        public UInt32 redPointId;
        //红点状态 0不显示 1显示
        public UInt32 status;
        //清除请求标记 0非清除请求 1清除红点请求
        public UInt32 clearFlag;
        //保留
        public string reserve = "";

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);
            ba.write(redPointType);
            ba.write(redPointId);
            ba.write(status);
            ba.write(clearFlag);
            // reserve starts as an empty string, so a string is written here even if the caller
            // never assigns it.
            ba.write(reserve);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref uin);
            ba.read(ref redPointType);
            ba.read(ref redPointId);
            ba.read(ref status);
            ba.read(ref clearFlag);
            ba.read(ref reserve);
        }
    }
}
