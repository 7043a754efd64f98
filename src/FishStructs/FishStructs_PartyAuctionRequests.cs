/*
 * Request and response message classes for a binary protocol, each deriving from MsgHead and
 * moving its fields through a ByteArray. packData writes the header, then the class's fields in a
 * fixed order, then the tail; getData reads the header and then the same fields in the same order,
 * so the two methods must be changed together to keep the wire layout matched. Three classes here
 * set protocol_id in a constructor; the others do not set it in this file. protoRspAuctionHistory
 * is the one variable-length message, using a count prefix followed by repeated records.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace FishStructs
{
    /// <summary>
    /// Carries a single diamond amount as its only payload field.
    /// </summary>
    public class protoReqDiamondExCoin : MsgHead
    {

        public UInt32 diamond;

        /// <summary>
        /// Steps run header, payload, tail; writing a field before packHeader or after packTail
        /// would place it outside the body that the header and tail frame.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(diamond);

            packTail(ba);
        }

        /// <summary>
        /// Reads fields only after getHeader has consumed the header, so the read position lines up
        /// with the first payload field that packData wrote.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref diamond);
        }
    }

    public class protoReqForestPartyLimitInfo : MsgHead
    {

        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    public class protoReqGetAuctionRule : MsgHead
    {
        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    public class protoReqGetDeliveryAddress : MsgHead
    {
        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    public class protoReqGetUploadToken : MsgHead
    {
        /// <summary>
        /// Fixes protocol_id at construction, so packHeader can use it without the caller setting
        /// it.
        /// </summary>
        public protoReqGetUploadToken()
        {
            protocol_id = (uint)MsgType.PROTO_REQ_GETUPLOADTOKEN;
        }

        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    /// <summary>
    /// The payload is uin followed by room; the reader expects exactly that order.
    /// </summary>
    public class protoReqJoinForestParty : MsgHead
    {
        public UInt32 uin;
        public UInt32 room;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            ba.write(room);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref room);
        }
    }

    public class protoReqLotteryHistory : MsgHead
    {
        public UInt32 uin;
        public UInt32 room;
        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            ba.write(room);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref room);
        }
    }


    /// <summary>
    /// uin, index and count are three UInt32 values of the same width, so swapping index and count
    /// on one side would still parse, but the values would land in the wrong fields.
    /// </summary>
    public class protoReqMsgBoardInfo : MsgHead
    {
        public UInt32 uin;
        public UInt32 index;
        public UInt32 count;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);
            ba.write(index);
            ba.write(count);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref index);
            ba.read(ref count);
        }
    };

    /// <summary>
    /// Unlike its neighbours, this request carries only room, with no uin.
    /// </summary>
    public class protoReqPartyStatusInfo : MsgHead
    {
        public UInt32 room;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(room);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref room);
        }
    }

    /// <summary>
    /// Strings and UInt32 values alternate, so the reader must follow uin, nick, face, vip, content
    /// exactly, or every later field is read from the wrong offset.
    /// </summary>
    public class protoReqPublishMsg : MsgHead
    {
        public UInt32 uin;
        public string nick;
        public string face;
        public UInt32 vip;
        public string content;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);
            ba.write(nick);
            ba.write(face);
            ba.write(vip);
            ba.write(content);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            ba.read(ref uin);
            ba.read(ref nick);
            ba.read(ref face);
            ba.read(ref vip);
            ba.read(ref content);
        }
    };

    /// <summary>
    /// The payload is four strings and no uin field; their order is the layout.
    /// </summary>
    public class protoReqSetDeliveryAddress : MsgHead
    {
        public string phoneNum;
        public string postCode;
        public string address;
        public string name;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(phoneNum);
            ba.write(postCode);
            ba.write(address);
            ba.write(name);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref phoneNum);
            ba.read(ref postCode);
            ba.read(ref address);
            ba.read(ref name);
        }
    }

    public class protoResetFireTimeNotify : MsgHead
    {
        /// <summary>
        /// Binds this notify to its message type when it is created.
        /// </summary>
        public protoResetFireTimeNotify()
        {
            protocol_id = (uint)MsgType.RESET_FIRE_TIME_NOTIFY;
        }

        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    public class protoResumeHeartbeatRequest : MsgHead
    {
        /// <summary>
        /// Binds this request to its message type when it is created.
        /// </summary>
        public protoResumeHeartbeatRequest()
        {
            protocol_id = (uint)MsgType.RESUME_HEARTBEAT_REQUEST;
        }

        public UInt32 uin;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            ba.write(uin);

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    public class protoRspAuctionHistory : MsgHead
    {
        /// <summary>
        /// Starts empty; packData sends whatever it holds, and getData adds to it.
        /// </summary>
        public List<AuctionPublishInfo> auctionPublishInfo = new List<AuctionPublishInfo>();

        public override void packData(ByteArray ba)
        {
            packHeader(ba);

            // The record count goes first, so the reader knows how many records follow.
            UInt32 a = (uint)auctionPublishInfo.Count;
            ba.write(a);
            // Each record is written as ten fields in this order, which must match the reads in
            // getData one for one.
            foreach (var item in auctionPublishInfo)
            {
                ba.write(item.index);
                ba.write(item.itemId);
                ba.write(item.periods);
                ba.write(item.totalShare);
                ba.write(item.userShare);
                ba.write(item.winnerShare);
                ba.write(item.winnerName);
                ba.write(item.publishTime);
                ba.write(item.bWin);
                ba.write(item.countDown);
            }

            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);

            // _count holds the record count read from the stream, and count tracks how many
            // records have been read so far; for example, _count = 3 runs the loop body three
            // times, and _count = 0 reads no records.
            UInt32 _count = 0;
            UInt32 count = 0;
            ba.read(ref _count);
            while (count < _count)
            {
                // A new object per record keeps the list entries from sharing one instance whose
                // fields would be overwritten on each pass.
                AuctionPublishInfo publish = new AuctionPublishInfo();
                ba.read(ref publish.index);
                ba.read(ref publish.itemId);
                ba.read(ref publish.periods);
                ba.read(ref publish.totalShare);
                ba.read(ref publish.userShare);
                ba.read(ref publish.winnerShare);
                ba.read(ref publish.winnerName);
                ba.read(ref publish.publishTime);
                ba.read(ref publish.bWin);
                ba.read(ref publish.countDown);
                // Appends without clearing, so calling getData twice on one instance leaves the
                // records from both reads in the list.
                auctionPublishInfo.Add(publish);
                count++;
            }
        }
    }
}
