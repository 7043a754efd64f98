/*
 * Defines request, response and notification messages that serialize their public fields into a
 * ByteArray and read them back. packData writes packHeader, then the body fields, then packTail.
 * getData calls getHeader and reads the body fields in the same order, and reads nothing that
 * corresponds to packTail. The stream carries no field tags, so each class's write order and read
 * order must stay identical, or every later field is misread. The request classes stamp
 * protocol_id in their constructors; the response classes offer a byte[] constructor that decodes
 * at once.
 */
using System;
using System.Collections.Generic;
using FishStructs;

namespace FishStructs {
    public class protoHallLimitIdInfoRequest : MsgHead {
        /// <summary>
        /// Sets the message type at construction, so a freshly built request is tagged before
        /// packData writes the header.
        /// </summary>
        public protoHallLimitIdInfoRequest() {
            protocol_id = (uint)MsgType.HALL_LIMIT_IDINFO_REQUEST;
        }

        public UInt32 uin;
        public UInt32 source;
        public string channel;
        public UInt32 version;
        /// <summary>
        /// Body order is uin, source, channel, version; getData below depends on exactly this
        /// sequence.
        /// </summary>
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(source);
            ba.write(channel);
            ba.write(version);
            packTail(ba);
        }
        /// <summary>
        /// Mirrors packData field for field; reordering either method alone shifts every following
        /// read.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref source);
            ba.read(ref channel);
            ba.read(ref version);
        }
    }
}

namespace FishStructs {
    public class protoHallLimitIdInfoResponse : MsgHead {
        /// <summary>
        /// Signed int here, while protoHallSubmitIdInfoResponse declares its result as UInt32, so
        /// each class is read through a different ByteArray.read overload.
        /// </summary>
        public int result;
        public protoHallLimitIdInfoResponse() {
        }

        /// <summary>
        /// Decodes the whole buffer during construction, so the object is populated as soon as it
        /// is built from received bytes.
        /// </summary>
        public protoHallLimitIdInfoResponse(byte[] data) : this() {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
        }
    }
}

namespace FishStructs {
    /// <summary>
    /// Sets no protocol_id and has no byte[] constructor, so a received notice is decoded by
    /// calling getData on an existing ByteArray.
    /// </summary>
    public class protoHallNoticeNotify : MsgHead {
        public string text;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(text);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref text);
        }
    }
}

namespace FishStructs {
    public class protoHallQueryIdInfoRequest : MsgHead {
        /// <summary>
        /// Only uin is carried, so the body holds a single UInt32 after the header.
        /// </summary>
        public protoHallQueryIdInfoRequest() {
            protocol_id = (uint)MsgType.HALL_QUERY_IDINFO_REQUEST;
        }

        public UInt32 uin;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
        }
    }
}

namespace FishStructs {
    public class protoHallQueryIdInfoResponse : MsgHead {
        public string idNo;
        public string name;
        public UInt32 status;
        public protoHallQueryIdInfoResponse() {
        }

        /// <summary>
        /// Same decode-on-construct pattern as the other responses: the bytes are wrapped in a
        /// ByteArray and handed to getData.
        /// </summary>
        public protoHallQueryIdInfoResponse(byte[] data) : this() {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(idNo);
            ba.write(name);
            ba.write(status);
            packTail(ba);
        }
        /// <summary>
        /// Reads two strings and then a UInt32, in the order idNo, name, status that packData
        /// writes.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref idNo);
            ba.read(ref name);
            ba.read(ref status);
        }
    }
}

namespace FishStructs {
    public class protoHallSubmitIdInfoRequest : MsgHead {
        public protoHallSubmitIdInfoRequest() {
            protocol_id = (uint)MsgType.HALL_SUBMIT_IDINFO_REQUEST;
        }

        /// <summary>
        /// Fields are serialized in declaration order: uin, idNo, name.
        /// </summary>
        public UInt32 uin;
        public string idNo;
        public string name;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(idNo);
            ba.write(name);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref idNo);
            ba.read(ref name);
        }
    }
}

namespace FishStructs {
    public class protoHallSubmitIdInfoResponse : MsgHead {
        /// <summary>
        /// Both fields are UInt32, so the body is two fixed-width values after the header.
        /// </summary>
        public UInt32 result;
        public UInt32 status;
        public protoHallSubmitIdInfoResponse() {
        }

        public protoHallSubmitIdInfoResponse(byte[] data) : this() {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            ba.write(status);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref status);
        }
    }
}

namespace FishStructs {
    public class protoHallUpdateAcctInfoRequest : MsgHead {
        public protoHallUpdateAcctInfoRequest() {
            protocol_id = (uint)MsgType.HALL_UPDATE_ACCT_INFO_REQUEST;
        }

        public UInt32 uin;
        public UInt32 type;
        /// <summary>
        /// Defaults to an empty string so packData has a value to write when the caller never sets
        /// it; value has no default and stays null unless assigned.
        /// </summary>
        public string data = "";
        public string value;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(type);
            // Both strings follow the two UInt32 fields, matching the read order in getData.
            ba.write(data);
            ba.write(value);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref type);
            ba.read(ref data);
            ba.read(ref value);
        }
    }
}

namespace FishStructs {
    public class protoHallUpdateAcctInfoResponse : MsgHead {
        public int result;
        public UInt32 type;
        public string data;
        public string value;
        public protoHallUpdateAcctInfoResponse() {
        }

        /// <summary>
        /// The parameter named data hides the string field data inside this constructor, so data
        /// here is the raw buffer; the field is filled only by the getData call.
        /// </summary>
        public protoHallUpdateAcctInfoResponse(byte[] data) : this() {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(result);
            ba.write(type);
            ba.write(data);
            ba.write(value);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref type);
            ba.read(ref data);
            ba.read(ref value);
        }
    }
}

namespace FishStructs {
    public class protoIappAlnonixLimitRequest : MsgHead {
        public protoIappAlnonixLimitRequest() {
            // Uses MsgType.IAPPTUZI_LIMIT_REQUEST, whose name differs from the class name, so
            // search for that constant when matching handlers.
            protocol_id = (uint)MsgType.IAPPTUZI_LIMIT_REQUEST;
        }

        public UInt32 uin;
        public UInt32 type;
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            ba.write(type);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref type);
        }
    }
}

namespace FishStructs {
    /// <summary>
    /// Body is three UInt32 values read in the order status, timeBegin, timeEnd.
    /// </summary>
    public class protoIappAlnonixLimitResp : MsgHead {
        public UInt32 status;
        public UInt32 timeBegin;
        public UInt32 timeEnd;
        public protoIappAlnonixLimitResp() {
        }

        public protoIappAlnonixLimitResp(byte[] data) : this() {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(status);
            ba.write(timeBegin);
            ba.write(timeEnd);
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref status);
            ba.read(ref timeBegin);
            ba.read(ref timeEnd);
        }
    }
}

namespace FishStructs {
    public class protoItemBroadcastNotify : MsgHead {
        public List<ItemBroadcastInfo> vecItemBroadcast = new List<ItemBroadcastInfo>();
        public override void packData(ByteArray ba) {
            packHeader(ba);
            // Writes a UInt32 count first and then four fields per entry, so two entries produce
            // the count 2 followed by nick, time, itemName, num twice.
            UInt32 vecCnt = (UInt32)vecItemBroadcast.Count;
            ba.write(vecCnt);
            foreach (ItemBroadcastInfo temp in vecItemBroadcast) {
                ba.write(temp.nick);
                ba.write(temp.time);
                ba.write(temp.itemName);
                ba.write(temp.num);
            }
            packTail(ba);
        }
        /// <summary>
        /// Appends to vecItemBroadcast rather than clearing it, so calling getData twice on one
        /// instance accumulates entries from both reads.
        /// </summary>
        public override void getData(ByteArray ba) {
            getHeader(ba);
            UInt32 vecCnt = 0;
            ba.read(ref vecCnt);
            // The loop bound comes from the stream, so the count written by packData decides how
            // many entries are rebuilt.
            for (UInt32 i = 0; i < vecCnt; i++) {
                // Each entry gets its own instance before its four fields are read into it, so
                // list elements never share state.
                ItemBroadcastInfo temp = new ItemBroadcastInfo();
                ba.read(ref temp.nick);
                ba.read(ref temp.time);
                ba.read(ref temp.itemName);
                ba.read(ref temp.num);
                vecItemBroadcast.Add(temp);
            }
        }
    }
}

namespace FishStructs {
    public class protoItemCompoundInfoRequest : MsgHead {
        public protoItemCompoundInfoRequest() {
            protocol_id = (uint)MsgType.ITEM_COMPOUND_INFO_REQUEST;
        }

        public UInt32 uin;
        /// <summary>
        /// Starts as an empty list, so packData can write the count without a null check and
        /// getData can append straight away.
        /// </summary>
        public List<UInt32> itemList = new List<UInt32>();
        public override void packData(ByteArray ba) {
            packHeader(ba);
            ba.write(uin);
            // An empty itemList writes the count 0 and no ids; three ids write 3 followed by the
            // three UInt32 values.
            UInt32 ItemCnt = (UInt32)itemList.Count;
            ba.write(ItemCnt);
            foreach (UInt32 itemId in itemList) {
                ba.write(itemId);
            }
            packTail(ba);
        }
        public override void getData(ByteArray ba) {
            getHeader(ba);
            ba.read(ref uin);
            UInt32 ItemCnt = 0;
            ba.read(ref ItemCnt);
            // Reads exactly ItemCnt ids and appends them to itemList, keeping any ids already
            // present.
            for (UInt32 i = 0; i < ItemCnt; i++) {
                UInt32 ItemId = 0;
                ba.read(ref ItemId);
                itemList.Add(ItemId);
            }
        }
    }
}
