/*
 * Request and response message classes serialized through MsgHead and ByteArray, covering mail,
 * gift, recharge, password reset and room-list exchanges. To send one, a caller fills the public
 * fields and calls packData, which writes the header, then each field in a fixed order, then the
 * tail. To receive one, the byte[] constructors on the response types wrap the bytes in a
 * ByteArray and call getData, which reads the header and then the fields in that same order. The
 * stream carries no field names, so the order in packData and getData must stay identical and
 * match the peer's layout.
 */
namespace FishStructs
{

    /// <summary>
    /// Carries one mail's id, its content text, the three uint amounts coin, ticket and money, and
    /// an items string, all filled by getData when built from received bytes.
    /// </summary>
    public class ReadNewMailRespone : MsgHead
    {
        public uint mail_id;
        public string content;
        public uint coin;
        public uint ticket;
        public uint money;
        public string items;
        public ReadNewMailRespone()
        {
        }

        /// <summary>
        /// Parses at construction: the empty constructor runs first, then getData fills every field
        /// from data, so the object is populated when the constructor returns.
        /// </summary>
        public ReadNewMailRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

         /// <summary>
         /// Wire order is header, mail_id, content, coin, ticket, money, items, tail. Because
         /// content is a string between numeric fields, the way ByteArray encodes strings decides
         /// where coin and the later fields begin.
         /// </summary>
         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(mail_id);
            ba.write(content);
            ba.write(coin);
            ba.write(ticket);
            ba.write(money);
            ba.write(items);
            packTail(ba);
        }

        
         /// <summary>
         /// Reads fields in the same order packData wrote them. Reading stops after items, and
         /// nothing is consumed for the tail that packData appends.
         /// </summary>
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref mail_id);
            ba.read(ref content);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref money);
            ba.read(ref items);
        }
    }

    public class ReceiveMailRewardRequest : MsgHead
    {
        /// <summary>
        /// Setting protocol_id here means the header written by packHeader already carries this
        /// message type, without the caller assigning it.
        /// </summary>
        public ReceiveMailRewardRequest()
        {
            protocol_id = (uint)MsgType.RECEIVE_MAIL_REWARD_REQUEST;
        }

        public uint uin;
        public uint mail_id;
         /// <summary>
         /// Writes uin before mail_id, and getData reads them back in that order; swapping them
         /// would silently exchange the two values, since both are uint.
         /// </summary>
         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(mail_id);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref mail_id);
        }
    }

    public class ReceiveMailRewardRespone : MsgHead
    {
        /// <summary>
        /// result is a signed int while the other numeric fields are uint, so write and read
        /// resolve to their int overloads for it, and both ends must agree on that signedness.
        /// </summary>
        public int result;
        public uint coin;
        public uint ticket;
        public uint money;
        public string items;
        public ReceiveMailRewardRespone()
        {
        }

        /// <summary>
        /// Same parse-on-construct pattern as the other responses: the fields are read from data
        /// before the constructor returns.
        /// </summary>
        public ReceiveMailRewardRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(result);
            ba.write(coin);
            ba.write(ticket);
            ba.write(money);
            ba.write(items);
            packTail(ba);
        }

        
         /// <summary>
         /// Mirrors packData: result, then coin, ticket and money, then the items string last.
         /// </summary>
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref result);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref money);
            ba.read(ref items);
        }
    }

    /// <summary>
    /// No constructor here assigns protocol_id, so the sender sets it before packData if the header
    /// must identify this message.
    /// </summary>
    public class ReceiveSharpTimeGiftRequest : MsgHead
    {
        public uint uin;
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
    /// Holds only a signed result; there is no byte[] constructor, so parsing goes through getData
    /// on an existing ByteArray.
    /// </summary>
    public class ReceiveSharpTimeGiftRespone : MsgHead
    {
        public int result;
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

    public class RechargeCheckExRequest : MsgHead
    {
        public RechargeCheckExRequest()
        {
            // Fixes the message type at construction, as with the other requests that set
            // protocol_id.
            protocol_id = (uint)MsgType.RECHARGE_CHECKEX_REQUEST;
        }

        public uint uin;
        public uint recharge_id;
         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(recharge_id);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref recharge_id);
        }
    }

    /// <summary>
    /// Uses the same two uint fields in the same order as RechargeCheckExRequest, so one byte
    /// layout serves both directions.
    /// </summary>
    public class RechargeCheckExRespone : MsgHead
    {
        public uint uin;
        public uint recharge_id;
        public RechargeCheckExRespone()
        {
        }

        public RechargeCheckExRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(recharge_id);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref recharge_id);
        }
    }

    /// <summary>
    /// Body is a single uint; like the gift request, it leaves protocol_id to the caller.
    /// </summary>
    public class RechargeNotifyRequest : MsgHead
    {
        public uint uin;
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
    /// Eight uint fields follow the header, written and read in declaration order from uin through
    /// recharge_rmb.
    /// </summary>
    public class RechargeRespone : MsgHead
    {
        public uint uin;
        public uint total_recharge;
        public uint vip;
        public uint money;
        public uint coin;
        public uint ticket;
        public uint recharge_money;
        public uint recharge_rmb;
        public RechargeRespone()
        {
        }

        public RechargeRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(total_recharge);
            ba.write(vip);
            ba.write(money);
            ba.write(coin);
            ba.write(ticket);
            ba.write(recharge_money);
            ba.write(recharge_rmb);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref total_recharge);
            ba.read(ref vip);
            ba.read(ref money);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref recharge_money);
            ba.read(ref recharge_rmb);
        }
    }

    /// <summary>
    /// Matches RechargeRespone field for field with recharge_id appended last, so the first eight
    /// values decode the same way in either class.
    /// </summary>
    public class RechargeResponeEx : MsgHead
    {
        public uint uin;
        public uint total_recharge;
        public uint vip;
        public uint money;
        public uint coin;
        public uint ticket;
        public uint recharge_money;
        public uint recharge_rmb;
        public uint recharge_id;
        public RechargeResponeEx()
        {
        }

        public RechargeResponeEx(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(total_recharge);
            ba.write(vip);
            ba.write(money);
            ba.write(coin);
            ba.write(ticket);
            ba.write(recharge_money);
            ba.write(recharge_rmb);
            // recharge_id goes after recharge_rmb. Keeping it last preserves the shared
            // eight-field prefix with RechargeRespone.
            ba.write(recharge_id);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref total_recharge);
            ba.read(ref vip);
            ba.read(ref money);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref recharge_money);
            ba.read(ref recharge_rmb);
            ba.read(ref recharge_id);
        }
    }

    public class ResetPasswdNewRequest : MsgHead
    {
        /// <summary>
        /// Assigns the reset message type at construction so packHeader writes it automatically.
        /// </summary>
        public ResetPasswdNewRequest()
        {
            protocol_id = (uint)MsgType.RESET_PASSWD_NEW_REQUEST;
        }

        public string msisdn;
        public string channel;
        public string verify_code;
        public string new_passwd;
        public uint source;
         /// <summary>
         /// Writes four strings in a row and then the uint source. A mismatch in any string's
         /// encoding would shift every field after it, source included.
         /// </summary>
         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(msisdn);
            ba.write(channel);
            ba.write(verify_code);
            ba.write(new_passwd);
            ba.write(source);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref msisdn);
            ba.read(ref channel);
            ba.read(ref verify_code);
            ba.read(ref new_passwd);
            ba.read(ref source);
        }
    }

    public class ResetPasswdNewRespone : MsgHead
    {
        /// <summary>
        /// The reply body is only a signed result, read right after the header.
        /// </summary>
        public int result;
        public ResetPasswdNewRespone()
        {
        }

        public ResetPasswdNewRespone(byte[] data) : this()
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

    public class RoomListRequest : MsgHead
    {
        public RoomListRequest()
        {
            // Fixes the room-list message type at construction, as the other self-identifying
            // requests do.
            protocol_id = (uint)MsgType.ROOMLISTREQUEST;
        }

        public uint uin;
        public uint game_typeid;
        public uint area_typeid;
         /// <summary>
         /// Body is three uints: uin, game_typeid, area_typeid. getData below reads them in this
         /// same order.
         /// </summary>
         public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(game_typeid);
            ba.write(area_typeid);
            packTail(ba);
        }

        
         public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref game_typeid);
            ba.read(ref area_typeid);
        }
    }
}
