/*
 * Defines request and response message bodies that move through a ByteArray in a fixed field
 * order. packData writes the MsgHead header, the fields, then a tail. getData reads the header and
 * the same fields back in the same order, and reads no tail. Requests whose constructors set
 * protocol_id carry their message type from creation. Several responses offer a byte[] constructor
 * that parses at once. The three list-carrying responses write a UInt32 count before their
 * entries, and reading appends to any list already present.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
    // 统一返回消息体
    public class UnificationRespone : MsgHead
    {
        public UInt32 flag;		// 错误码

        /// <summary>
        /// The packed form is the header, one UInt32 flag, then the tail; this class never assigns
        /// protocol_id itself, unlike the requests below.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(flag);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out flag);
        }
    };

    /// <summary>
    /// 修改账号信息
    /// </summary>
    public class UpdateAcctInfoRequest : MsgHead
    {
        public UpdateAcctInfoRequest()
        {
            // Assigned at construction so each instance carries its message type before any
            // packing.
            protocol_id = (uint)MsgType.UPDATEACCTINFOREQUEST;
        }

        public UInt32 uin;
        public UInt32 type;
        public string data;
        public string value = "";

        /// <summary>
        /// Writes uin, type, data, value in this order; getData reads the same order, and a change
        /// on one side alone shifts every later field.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(type);
            ba.write(data);
            ba.write(value);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out type);
            ba.read(out data);
            ba.read(out value);
        }
    }
    /// <summary>
    /// 修改账号信息返回
    /// </summary>
    public class UpdateAcctInfoRespone : MsgHead
    {
        public UInt32 flag;
        public UInt32 type;

        public UpdateAcctInfoRespone()
        {
        }

        /// <summary>
        /// Chains to the empty constructor, then parses the buffer immediately, so flag and type
        /// are filled as soon as the object exists.
        /// </summary>
        public UpdateAcctInfoRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(flag);
            ba.write(type);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out flag);
            ba.read(out type);
        }
    }

    /// <summary>
    /// 升级包列表
    /// </summary>
    public class UpdateListRequest : MsgHead
    {
        public UpdateListRequest()
        {
            protocol_id = (uint)MsgType.UPD_UPDATELIST_REQUEST;
        }

        public UInt32 version;
        public UInt32 source;
        public string channel;

        /// <summary>
        /// Order here is version, source, channel; UpdateSvrSwitchRequest carries the same three
        /// fields as source, channel, version, so each type must be read with its own order.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(version);
            ba.write(source);
            ba.write(channel);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out version);
            ba.read(out source);
            ba.read(out channel);
        }
    }
    /// <summary>
    /// 升级包列表返回
    /// </summary>
    public class UpdateListResponse : MsgHead
    {
        public List<PkgVersionList> pkg_list;

        public UpdateListResponse()
        {
        }

        public UpdateListResponse(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        /// <summary>
        /// pkg_list must be non-null, because its Count is read first. For two packages the body is
        /// the count 2, followed by two runs of version, vertype, fsize, fname, fmd5, furl.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write((UInt32)pkg_list.Count);
            foreach (PkgVersionList info in pkg_list)
            {
                ba.write(info.version);
                ba.write(info.vertype);
                ba.write(info.fsize);
                ba.write(info.fname);
                ba.write(info.fmd5);
                ba.write(info.furl);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            // Creates the list only when missing; on an existing list the parsed entries are
            // appended, so reusing one instance for several messages accumulates packages.
            if (pkg_list == null) pkg_list = new List<PkgVersionList>();

            getHeader(ba);
            UInt32 size = 0;
            ba.read(out size);
            // The loop runs exactly as many times as the count read from the buffer; a count of 0
            // leaves an empty, non-null list.
            for (UInt32 i = 0; i < size; i++)
            {
                PkgVersionList pkg = new PkgVersionList();
                ba.read(out pkg.version);
                ba.read(out pkg.vertype);
                ba.read(out pkg.fsize);
                ba.read(out pkg.fname);
                ba.read(out pkg.fmd5);
                ba.read(out pkg.furl);
                pkg_list.Add(pkg);
            }
        }
    }

    /// <summary>
    /// 请求服务器公告
    /// </summary>
    public class UpdateSvrNoticeRequest : MsgHead
    {
        public UpdateSvrNoticeRequest()
        {
            protocol_id = (uint)MsgType.UPD_NOTICE_REQUEST;
        }

        public UInt32 version;
        public string channel;

        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(version);
            ba.write(channel);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out version);
            ba.read(out channel);
        }
    }
    /// <summary>
    /// 请求服务器公告返回
    /// </summary>
    public class UpdateSvrNoticeRespone : MsgHead
    {
        public List<NoticeData> data;

        public UpdateSvrNoticeRespone()
        {
        }

        public UpdateSvrNoticeRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        /// <summary>
        /// data must be non-null here; the body is the UInt32 count followed by level, title, note,
        /// time for each notice.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write((UInt32)data.Count);
            foreach (NoticeData info in data)
            {
                ba.write(info.level);
                ba.write(info.title);
                ba.write(info.note);
                ba.write(info.time);
            }
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            // As with the package list, an existing list is appended to, not cleared, before the
            // entries are read.
            if (data == null) data = new List<NoticeData>();

            getHeader(ba);
            UInt32 size = 0;
            ba.read(out size);
            for (UInt32 i = 0; i < size; i++)
            {
                NoticeData info = new NoticeData();
                ba.read(out info.level);
                ba.read(out info.title);
                ba.read(out info.note);
                ba.read(out info.time);
                data.Add(info);
            }
        }
    }

    /// <summary>
    /// 请求服务器开关信息
    /// </summary>
    public class UpdateSvrSwitchRequest : MsgHead
    {
        public UpdateSvrSwitchRequest()
        {
            protocol_id = (uint)MsgType.UPD_SWITCH_REQUEST;
        }

        public UInt32 source;
        public string channel;
        public UInt32 version;

        /// <summary>
        /// Fields go out as source, channel, version, and getData mirrors that order.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(source);
            ba.write(channel);
            ba.write(version);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out source);
            ba.read(out channel);
            ba.read(out version);
        }
    }
    /// <summary>
    /// 请求服务器开关信息返回
    /// </summary>
    public class UpdateSvrSwitchRespone : MsgHead
    {
        public List<SwitchData> data;
        public string customer;
        public string serviceTime;

        public UpdateSvrSwitchRespone()
        {
        }

        public UpdateSvrSwitchRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        /// <summary>
        /// The two strings follow the switch list, so on reading they are found only after all
        /// counted entries have been consumed.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write((UInt32)data.Count);
            foreach (SwitchData info in data)
            {
                ba.write(info.id);
                ba.write(info.flag);
            }
            ba.write(customer);
            ba.write(serviceTime);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            // Only data is created when missing; customer and serviceTime are always overwritten
            // by the reads at the end.
            if (data == null) data = new List<SwitchData>();

            getHeader(ba);
            UInt32 size = 0;
            ba.read(out size);
            // Each entry takes id then flag. For a count of 3, six reads happen here before
            // customer and serviceTime.
            for (UInt32 i = 0; i < size; i++)
            {
                SwitchData info = new SwitchData();
                ba.read(out info.id);
                ba.read(out info.flag);
                data.Add(info);
            }
            ba.read(out customer);
            ba.read(out serviceTime);
        }
    }

    /// <summary>
    /// 物品兑换
    /// </summary>
    public class UseObjectItemRequest : MsgHead
    {
        public UInt32 uin;
        public UInt32 item_id;
        public UInt32 item_typeid;
        public string address;
        public string consignee;
        public string phone;

        /// <summary>
        /// This request has no constructor assigning protocol_id, so its type comes from MsgHead or
        /// from the caller setting it before packing.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            // The six fields are written as uin, item_id, item_typeid, address, consignee, phone,
            // and getData reads them back in the same order.
            packHeader(ba);
            ba.write(uin);
            ba.write(item_id);
            ba.write(item_typeid);
            ba.write(address);
            ba.write(consignee);
            ba.write(phone);
            packTail(ba);
        }

        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out item_id);
            ba.read(out item_typeid);
            ba.read(out address);
            ba.read(out consignee);
            ba.read(out phone);
        }
    }
}
