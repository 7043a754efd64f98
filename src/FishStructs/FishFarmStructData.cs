/*
 * Defines network messages that each inherit a header from MsgHead. Each one writes its fields
 * into a ByteArray in a fixed order with packData and reads them back in that same order with
 * getData. packData writes the header, then the fields, then a tail, while getData reads the
 * header and then the fields. A list payload goes out as a uint count followed by each element's
 * fields, and is rebuilt by reading that count and then that many elements. Classes with a byte[]
 * constructor decode the whole buffer as soon as they are built.
 */
using System.Collections.Generic;

namespace FishStructs
{
    public class OrderBroadcastRequest : MsgHead
    {
        /// <summary>
        /// Sets the inherited protocol_id to the order broadcast request type, so every new
        /// instance carries its type before it is packed.
        /// </summary>
        public OrderBroadcastRequest()
        {
            protocol_id = (uint)MsgType.ORDER_BROADCAST_REQUEST;
        }

        public uint uin;
        /// <summary>
        /// The body is just the uin between header and tail, so the receiver reads one uint after
        /// the header.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            this.packTail(ba);
        }
        /// <summary>
        /// Reads the header and then the uin, matching packData's order.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(out this.uin);
        }
    }

    public class OrderBroadcastRespone : MsgHead
    {
        /// <summary>
        /// Starts empty so getData can append to it directly.
        /// </summary>
        public List<OrderBroadcastInfo> vecOrderBroadcast = new List<OrderBroadcastInfo>();
        public OrderBroadcastRespone()
        {
        }

        /// <summary>
        /// Wraps the buffer in a ByteArray and decodes it at once, so an instance built this way
        /// holds exactly the decoded entries.
        /// </summary>
        public OrderBroadcastRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // The count goes first so the reader knows how many records follow. With two entries
            // the body is 2, then nick, time and itemId of the first, then of the second; an empty
            // list writes only 0.
            uint num = (uint)this.vecOrderBroadcast.Count;
            ba.write(num);
            foreach (OrderBroadcastInfo _rec_item in this.vecOrderBroadcast)
            {
                ba.write(_rec_item.nick);
                ba.write(_rec_item.time);
                ba.write(_rec_item.itemId);
            }
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint num = 0u;
            ba.read(out num);
            // Reads exactly num records and appends them, so calling getData again on the same
            // instance adds to the earlier entries instead of replacing them.
            for (uint i = 0u; i < num; i += 1u)
            {
                OrderBroadcastInfo item = new OrderBroadcastInfo();
                ba.read(out item.nick);
                ba.read(out item.time);
                ba.read(out item.itemId);
                this.vecOrderBroadcast.Add(item);
            }
        }
    }


    /// <summary>
    /// Has the same body layout as OrderBroadcastRequest, a header and then one uint, but nothing
    /// in this class assigns protocol_id.
    /// </summary>
    public class ObjOrderBroadcastRequest : MsgHead
    {
        public uint uin;
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(out this.uin);
        }
    }

    public class ObjOrderBroadcastRespone : MsgHead
    {
        public List<broadcastInfo> broadcastData = new List<broadcastInfo>();
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // Each record is its type followed by its data, after the leading uint count.
            uint num = (uint)this.broadcastData.Count;
            ba.write(num);
            foreach (broadcastInfo _rec_item in this.broadcastData)
            {
                ba.write(_rec_item.type);
                ba.write(_rec_item.data);
            }
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint num = 0u;
            ba.read(out num);
            // Builds one broadcastInfo per counted record, reading type and then data in the order
            // packData wrote them.
            for (uint i = 0u; i < num; i += 1u)
            {
                broadcastInfo item = new broadcastInfo();
                ba.read(out item.type);
                ba.read(out item.data);
                this.broadcastData.Add(item);
            }
        }
    }


    public class NewLoginRequest : MsgHead
    {
        public NewLoginRequest()
        {
            // Sets protocol_id to the new login request type when the object is created.
            protocol_id = (uint)MsgType.NEW_LOGIN_REQUEST;
        }

        public string device_id;
        public string account;
        public string passwd;
        public uint new_flag;
        public uint source;
        public uint chg_account_flag;
        public uint version;
        public string channel;
        public uint ip;
        public uint reserve1;
        public uint reserve2;
        public string reserve3;
        /// <summary>
        /// Writes the twelve fields in declaration order. Strings and uints are interleaved, so the
        /// reader must follow this exact sequence, and a new field has to be added at the same
        /// place here and in getData.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.device_id);
            ba.write(this.account);
            ba.write(this.passwd);
            ba.write(this.new_flag);
            ba.write(this.source);
            ba.write(this.chg_account_flag);
            ba.write(this.version);
            ba.write(this.channel);
            ba.write(this.ip);
            ba.write(this.reserve1);
            ba.write(this.reserve2);
            ba.write(this.reserve3);
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            // Mirrors packData field for field; reading one field out of place would shift every
            // later read.
            this.getHeader(ba);
            ba.read(out this.device_id);
            ba.read(out this.account);
            ba.read(out this.passwd);
            ba.read(out this.new_flag);
            ba.read(out this.source);
            ba.read(out this.chg_account_flag);
            ba.read(out this.version);
            ba.read(out this.channel);
            ba.read(out this.ip);
            ba.read(out this.reserve1);
            ba.read(out this.reserve2);
            ba.read(out this.reserve3);
        }
    }


    /// <summary>
    /// Carries only the uin, and this class sets no protocol_id.
    /// </summary>
    public class NewMailListRequest : MsgHead
    {
        public uint uin;
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(this.uin);
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(out this.uin);
        }
    }

    public class NewMailListRespone : MsgHead
    {
        public List<NewMailInfo> mail_list = new List<NewMailInfo>();
        public NewMailListRespone()
        {
        }

        public NewMailListRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        /// <summary>
        /// Each mail record is five fields after the count: mail_id, sender_name, title, mail_type
        /// and send_time.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            uint num = (uint)this.mail_list.Count;
            ba.write(num);
            foreach (NewMailInfo _rec_item in this.mail_list)
            {
                ba.write(_rec_item.mail_id);
                ba.write(_rec_item.sender_name);
                ba.write(_rec_item.title);
                ba.write(_rec_item.mail_type);
                ba.write(_rec_item.send_time);
            }
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint num = 0u;
            ba.read(out num);
            // Reads the five mail fields in the order packData writes them and adds one
            // NewMailInfo per counted record.
            for (uint i = 0u; i < num; i += 1u)
            {
                NewMailInfo item = new NewMailInfo();
                ba.read(out item.mail_id);
                ba.read(out item.sender_name);
                ba.read(out item.title);
                ba.read(out item.mail_type);
                ba.read(out item.send_time);
                this.mail_list.Add(item);
            }
        }
    }


    /// <summary>
    /// After the header, the body is laid out the same way as NewMailListRespone's: a count
    /// followed by five-field mail records.
    /// </summary>
    public class NewMailNotify : MsgHead
    {
        public List<NewMailInfo> mail_list = new List<NewMailInfo>();
        public NewMailNotify()
        {
        }

        /// <summary>
        /// Decodes the buffer immediately, filling mail_list from the count and records that follow
        /// the header.
        /// </summary>
        public NewMailNotify(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            uint num = (uint)this.mail_list.Count;
            ba.write(num);
            foreach (NewMailInfo _rec_item in this.mail_list)
            {
                ba.write(_rec_item.mail_id);
                ba.write(_rec_item.sender_name);
                ba.write(_rec_item.title);
                ba.write(_rec_item.mail_type);
                ba.write(_rec_item.send_time);
            }
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint num = 0u;
            ba.read(out num);
            // Appends each decoded record to mail_list, so entries already present stay in front
            // of the new ones.
            for (uint i = 0u; i < num; i += 1u)
            {
                NewMailInfo item = new NewMailInfo();
                ba.read(out item.mail_id);
                ba.read(out item.sender_name);
                ba.read(out item.title);
                ba.read(out item.mail_type);
                ba.read(out item.send_time);
                this.mail_list.Add(item);
            }
        }
    }


    /// <summary>
    /// Has no byte[] constructor, so a caller creates an instance and then calls getData with its
    /// own ByteArray.
    /// </summary>
    public class NoticeRespone : MsgHead
    {
        public List<NoticeData> data = new List<NoticeData>();
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // Writes the notice count, then each notice as level, title, note and time.
            uint num = (uint)this.data.Count;
            ba.write(num);
            foreach (NoticeData _rec_item in this.data)
            {
                ba.write(_rec_item.level);
                ba.write(_rec_item.title);
                ba.write(_rec_item.note);
                ba.write(_rec_item.time);
            }
            this.packTail(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            uint num = 0u;
            ba.read(out num);
            // Reads the count and then that many four-field notices; a count of 0 leaves data
            // unchanged.
            for (uint i = 0u; i < num; i += 1u)
            {
                NoticeData item = new NoticeData();
                ba.read(out item.level);
                ba.read(out item.title);
                ba.read(out item.note);
                ba.read(out item.time);
                this.data.Add(item);
            }
        }
    }
}
