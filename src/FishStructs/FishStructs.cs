/*
 * Defines network messages that share the MsgHead framing. Each packData writes the header with
 * packHeader, then its own fields in a fixed order, then packTail. Each getData reads the header
 * and then the same fields in the same order, with no matching tail read. A list goes on the wire
 * as a uint count followed by each element's fields back to back, with no per-element length, so
 * packData and getData must agree field for field and type for type. Response classes with a
 * byte[] constructor wrap the bytes in a ByteArray and decode at once.
 */
using System.Collections.Generic;

namespace FishStructs
{
    /// <summary>
    /// Login reply: account identity, balances and status flags, then four counted lists (areas,
    /// friends, package items, recharge entries) and finally the channel string.
    /// </summary>
    public class LoginRespone:MsgHead
    {
        //账户\\
        public string       device_id ;
        public string       account ;
        public uint         uin ;
        public uint         source ;         //用户来源
        public string       nick ;            //昵称
        public uint         vip ;             //vip等级
        public string       mail;            //邮箱
        public string       mobile;          //手机号
         
        public uint         money;           //金钱
        public uint         coin;            //金币
        public uint         ticket;		    //奖券
        public uint         pkgsize;         //字符串的长度
        public uint         signin;          //当日状态：1 已签到 0 未签到
        public uint         bank_coin;       //保险柜金币数
        public uint         total_recharge;  //累计充值数
        public uint         newbie_flag;     //新手引导状态位，0表示没有，1表示有
        public uint         trumpet;         //喇叭数目
        public List<AreaInfo>       area_list;
        public List<FriendInfo>     friend_list;
        public List<PkgInfo>        pkg_list;
        public List<RechargeInfo>   recharge_list;

        // 渠道标识
        public string channel;

        /// <summary>
        /// Writes the scalars first, then each list as a count plus its entries, then channel, then
        /// the tail. getData reads in this exact sequence, so reordering one method means
        /// reordering the other.
        /// </summary>
        override public void packData(ByteArray ba)
        {   
            packHeader (ba);
            ba.write (device_id);
            ba.write (account);
            ba.write (uin);
            ba.write (source);          //用户来源
            ba.write (nick);
            ba.write (vip);
            ba.write (mail);
            ba.write (mobile);

            ba.write (money);
            ba.write (coin);
            ba.write (ticket);
            ba.write (pkgsize);
            ba.write (signin);
            ba.write (bank_coin);
            ba.write (total_recharge);
            ba.write (newbie_flag);
            ba.write (trumpet);
            //area
            uint count = (uint)area_list.Count;
            ba.write (count);
            
            foreach (AreaInfo info in area_list)
            {
                ba.write (info.game_id);
                ba.write (info.game_name);
                ba.write (info.area_id);
                ba.write (info.area_name);
                ba.write (info.area_flags);
                ba.write (info.area_note);
            }
            //friend
            count = (uint)friend_list.Count;
            ba.write (count);
            
            foreach (FriendInfo info in friend_list)
            {
                ba.write (info.f_type);
                ba.write (info.f_uin);
                ba.write (info.f_name);
                ba.write (info.today_gift);
                ba.write (info.f_icon);
            }
            //pkg
            count = (uint)pkg_list.Count;
            ba.write (count);
            
            foreach (PkgInfo info in pkg_list)
            {
                ba.write (info.item_id);
                ba.write (info.item_typeid);
                ba.write (info.num);
            }
            //recharge
            count = (uint)recharge_list.Count;
            ba.write (count);
            
            foreach (RechargeInfo info in recharge_list)
            {
                ba.write (info.recharge_id);
                ba.write (info.buy_num);
                ba.write (info.limit_num);
                ba.write (info.buy_flag);
            }
            // channel follows all four lists, so a reader reaches it only after consuming every
            // list entry.
            ba.write (channel);
            packTail (ba);
        }
        /// <summary>
        /// Mirror of packData; after getHeader it does not read any tail.
        /// </summary>
        override public void getData(ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref device_id);
            ba.read (ref account);
            ba.read (ref uin);
            ba.read (ref source);
            ba.read (ref nick);
            ba.read (ref vip);
            ba.read (ref mail);
            ba.read (ref mobile);

            ba.read (ref money);
            ba.read (ref coin);
            ba.read (ref ticket);
            ba.read (ref pkgsize);

            ba.read (ref signin);
            ba.read (ref bank_coin);
            ba.read (ref total_recharge);
            ba.read (ref newbie_flag);
            ba.read (ref trumpet);

            // The count comes straight from the stream and alone drives the loop; a count of 0
            // adds nothing.
            uint areaTotal = 0;
            ba.read (ref areaTotal);
            // A list is created only when null; otherwise entries are appended to what it already
            // holds, so decoding twice into the same instance keeps the earlier entries.
            if (area_list == null) area_list = new List<AreaInfo>();
            for (uint i = 0; i < areaTotal; i++)
            {
                // Each entry's six fields are read in the order packData writes them and then
                // added to the list.
                AreaInfo info = new AreaInfo ();
                ba.read (ref info.game_id);
                ba.read (ref info.game_name);
                ba.read (ref info.area_id);
                ba.read (ref info.area_name);
                ba.read (ref info.area_flags);
                ba.read (ref info.area_note);
                area_list.Add (info);
            }
            uint frTotal = 0;
            ba.read (ref frTotal);
            if (friend_list == null) friend_list = new List<FriendInfo>();
            for (uint i = 0; i < frTotal; i++)
            {
                // Five fields per friend, matching the order in packData.
                FriendInfo info = new FriendInfo ();
                ba.read (ref info.f_type);
                ba.read (ref info.f_uin);
                ba.read (ref info.f_name);
                ba.read (ref info.today_gift);
                ba.read (ref info.f_icon);
                friend_list.Add (info);
            }
            uint uPkgTotal = 0;
            ba.read (ref uPkgTotal);
            if (pkg_list == null) pkg_list = new List<PkgInfo>();
            for (uint i = 0; i < uPkgTotal; i++)
            {
                // Three fields per package item: item_id, item_typeid, num.
                PkgInfo info = new PkgInfo ();
                ba.read (ref info.item_id);
                ba.read (ref info.item_typeid);
                ba.read (ref info.num);

                pkg_list.Add (info);
            }
            uint rechTotal = 0;
            ba.read (ref rechTotal);
            if (recharge_list == null) recharge_list = new List<RechargeInfo>();
            for (uint i = 0; i < rechTotal; i++)
            {
                // Four fields per recharge entry, in the same order as packData.
                RechargeInfo info = new RechargeInfo ();
                ba.read (ref info.recharge_id);
                ba.read (ref info.buy_num);
                ba.read (ref info.limit_num);
                ba.read (ref info.buy_flag);
                recharge_list.Add (info);
            }
            // Read last, matching its position after the recharge list in packData.
            ba.read (ref channel);
        }
        public LoginRespone()
        {
        }

        /// <summary>
        /// Decodes the whole message on construction; the parameterless constructor sets nothing
        /// first.
        /// </summary>
        public LoginRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

    }
    /// <summary>
    /// Logout message carrying only the player uin. No constructor here sets protocol_id, unlike
    /// MailListRequestEx.
    /// </summary>
    public class LogoutRequest : MsgHead
    {
        public uint uin;     //玩家uin
        
        override public void packData(ByteArray ba)
        {
            packHeader (ba);
            ba.write (uin);
            packTail (ba);
        }
        override public void getData(ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
        }
    }
    /// <summary>
    /// Asks for one page of the mail list for a player; the constructor fixes protocol_id to
    /// MAILLIST_REQUEST_EX.
    /// </summary>
    public class MailListRequestEx : MsgHead
    {
        public MailListRequestEx()
        {
            protocol_id = (uint)MsgType.MAILLIST_REQUEST_EX;
        }

        public uint uin;
        public uint pageindex;
        
        override public void packData(ByteArray ba)
        {
            // Body is uin then pageindex, in the same order getData reads them.
            packHeader (ba);
            ba.write (uin);
            ba.write (pageindex);
            packTail (ba);
        }
        override public void getData(ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
            ba.read (ref pageindex);
        }
    }
    /// <summary>
    /// One page of mail summaries: total page count, the page index, then a counted list of
    /// entries.
    /// </summary>
    public class MailListResponeEx : MsgHead
    {
        public uint totalpages;
        public uint pageindex;
        public List<NewMailInfo > mail_list;
        
        override public void packData(ByteArray ba)
        {
            packHeader (ba);
            ba.write (totalpages);
            ba.write (pageindex);
            // Example: 3 mails write the value 3, then five fields per mail, 15 values in all.
            uint count = (uint)mail_list.Count;
            ba.write (count);
            
            foreach (NewMailInfo info in mail_list)
            {
                ba.write (info.mail_id);
                ba.write (info.sender_name);
                ba.write (info.title);

                // mail_type and send_time come after title; getData reads them in this same order.
                ba.write (info.mail_type);
                ba.write (info.send_time);
            }
            packTail (ba);
        }
        override public void getData(ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref totalpages);
            ba.read (ref pageindex);

            uint mailTotal = 0;
            ba.read (ref mailTotal);
            // As in LoginRespone, an existing list is appended to, not cleared.
            if (mail_list == null) mail_list = new List<NewMailInfo>();

            for (uint i = 0; i < mailTotal; i++)
            {
                NewMailInfo info = new NewMailInfo ();
                ba.read (ref info.mail_id);
                ba.read (ref info.sender_name);
                ba.read (ref info.title);             
                ba.read (ref info.mail_type);
                ba.read (ref info.send_time);
                mail_list.Add (info);
            }
        }
        /// <summary>
        /// Leaves protocol_id as it is; only the byte[] overload decodes.
        /// </summary>
        public MailListResponeEx()
        {
        }

        public MailListResponeEx(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

    }
    /// <summary>
    /// Request to change a bank password; the constructor fixes protocol_id to
    /// MODIFY_BANK_PASSWD_REQUEST.
    /// </summary>
    public class ModifyBankPassWdRequest : MsgHead
    {
        public ModifyBankPassWdRequest()
        {
            protocol_id = (uint)MsgType.MODIFY_BANK_PASSWD_REQUEST;
        }

        public uint uin;
        public string old_passwd;
        public string new_passwd;

        override public void packData(ByteArray ba)
        {
            packHeader (ba);
            ba.write (uin);
            // Both passwords are plain strings told apart only by position: old before new.
            // Swapping them in one method but not the other would silently exchange the values.
            ba.write (old_passwd);
            ba.write (new_passwd);
            packTail (ba);
        }

        override public void getData(ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
            ba.read (ref old_passwd);
            ba.read (ref new_passwd);
        }
    }
    /// <summary>
    /// Reply carrying only uin; it has no constructor that sets protocol_id or decodes from bytes.
    /// </summary>
    public class ModifyBankPassWdRespone : MsgHead
    {
        public uint uin;

        override public void packData(ByteArray ba)
        {
            packHeader (ba);
            ba.write (uin);
            packTail (ba);
        }
        override public void getData(ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
        }
    }
}
