/*
 * Defines request and response messages built on MsgHead, each turning its public fields into
 * bytes and back through a ByteArray. In packData every class writes its header, then its fields
 * in a fixed order, then its tail. In getData it reads the header and the same fields in the same
 * order, but reads no tail. Some constructors set protocol_id, so those messages carry their type
 * without the caller setting it. Adding, removing or reordering a field must change both methods
 * together, or the reader will take the wrong bytes into the wrong fields.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace FishStructs
{
    /// <summary>
    /// Carries a uin and a phone number. packData writes uin before msisdn, and getData reads them
    /// in that order.
    /// </summary>
    public class VerifyCodeRequest:MsgHead
    {
        public uint uin;
        public string msisdn;   //手机号
        
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method into its callers. Each packData and
        /// getData in this file has the same attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(msisdn);
            // The tail is written only after every field, so it always ends the packed message.
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            // The header must be read first so that the ByteArray's position sits on uin. No tail
            // is read afterwards.
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref msisdn);
        }
    }
	
	public class VerifyCodeRespone:MsgHead
    {
        public uint uin;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba); 
            ba.read(ref uin);
        }
    }

    /// <summary>
    /// The wire layout matches UseTelFareItemRespone: uin then item_typeid.
    /// </summary>
    public class UseObjectItemRespone:MsgHead
    {
        public uint uin;
        public uint item_typeid;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            packTail(ba);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_typeid);
        }
    }

    public class UseTelFareItemRequest : MsgHead
    {
        public uint uin;
        public uint item_id;
        public uint item_typeid;
        public string msisdn;   //手机号
        public uint verify_code;

        /// <summary>
        /// Packs five fields after the header: three uints, then the phone string, then verify_code
        /// as a uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_id);
            ba.write(item_typeid);
            ba.write(msisdn);
            ba.write(verify_code);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_id);
            ba.read(ref item_typeid);
            // The string sits between item_typeid and verify_code, so getData must read it in
            // exactly this place.
            ba.read(ref msisdn);
            ba.read(ref verify_code);
        }
    }

    public class UseTelFareItemRespone:MsgHead
    {
        public uint uin;
        public uint item_typeid;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(item_typeid);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref item_typeid);
        }
    }

    public class UserCurrencyRequest:MsgHead
    {
        /// <summary>
        /// Because protocol_id is set here, a fresh instance is ready for packData. Classes without
        /// such a constructor keep whatever protocol_id MsgHead gives them.
        /// </summary>
        public UserCurrencyRequest()
        {
            protocol_id = (uint)MsgType.USER_CURRENCY_REQUEST;
        }

        public uint uin;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
        }
    }

    public class UserCurrencyRespone:MsgHead
    {
        public uint uin;
        public uint money;
        public uint coin;
        public uint ticket;
        public uint trumpet;
        
        public UserCurrencyRespone()
        {
        }

        /// <summary>
        /// Decodes the buffer as soon as the object is built. getHeader reads first, then uin,
        /// money, coin, ticket and trumpet in the order packData writes them.
        /// </summary>
        public UserCurrencyRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(money);
            ba.write(coin);
            ba.write(ticket);
            ba.write(trumpet);
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(ref uin);
            ba.read(ref money);
            ba.read(ref coin);
            ba.read(ref ticket);
            ba.read(ref trumpet);
        }
    }

    public class UserItemRespone:MsgHead
    {
        /// <summary>
        /// The list is created with the object, so packData never sees null. getData adds to it
        /// without clearing it, so a second getData on the same instance appends duplicate entries.
        /// </summary>
        public List<PkgInfo> pkg_list=new List<PkgInfo>();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            // A uint count comes before the entries. For example, two packages give count 2
            // followed by six uints (item_id, item_typeid, num for each).
            uint count = (uint)pkg_list.Count;
            ba.write(count);
            foreach (PkgInfo pkg in pkg_list)
            {
                ba.write(pkg.item_id);
                ba.write(pkg.item_typeid);
                ba.write(pkg.num);
            }
            packTail(ba);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint count = 0;
            // The count read from the stream sets how many entries follow. A count of 0 reads
            // nothing more and leaves the list as it was.
            ba.read(ref count);
            for (uint i = 0; i < count; i++)
            {
                // A new PkgInfo is made on each pass, so every list entry is its own object with
                // its own three values.
                PkgInfo pkg = new PkgInfo();
                ba.read(ref pkg.item_id);
                ba.read(ref pkg.item_typeid);
                ba.read(ref pkg.num);
                pkg_list.Add(pkg);
            }
        }
    }

    public class protoAccountPointRequest:MsgHead 
    {
		public uint uin;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref uin);
		}
	}
	
	/// <summary>
	/// canUsePointToday comes before userPoint on the wire, and both methods keep that order.
	/// </summary>
	public class protoAccountPointResponse:MsgHead
	{	public uint canUsePointToday;
		public uint userPoint;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(canUsePointToday);
			ba.write(userPoint);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref canUsePointToday);
			ba.read(ref userPoint);
		}
	}

	public class protoAuthorizeReqV2:MsgHead
	{
		public protoAuthorizeReqV2()
		{
			protocol_id = (uint)MsgType.PROTO_AUTHREQ_AUTHORIZE_V2;
		}

		public string account;
		public string passwd;
		public string device_id;
		public string channel;

		public uint new_flag;
		public uint account_type;
		public uint source;
		public uint version;
		public uint clientip;
		/// <summary>
		/// simulator and language are bytes, so the byte overloads of write and read are chosen for
		/// them. Changing a field's type changes the overload used, and so the layout.
		/// </summary>
		public byte simulator;
		public byte language;
		public uint logintime;
		public uint reserve1;
		/// <summary>
		/// reserve2 and sign are the last two strings, written after reserve1 and read back in the
		/// same order.
		/// </summary>
		public string reserve2;
		public string sign;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(account);
			ba.write(passwd);
			ba.write(device_id);
			ba.write(channel);
			ba.write(new_flag);
			ba.write(account_type);
			ba.write(source);
			ba.write(version);
			ba.write(clientip);
			ba.write(simulator);
			ba.write(language);
			ba.write(logintime);
			ba.write(reserve1);
			ba.write(reserve2);
			ba.write(sign);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref account);
			ba.read(ref passwd);
			ba.read(ref device_id);
			ba.read(ref channel);
			ba.read(ref new_flag);
			ba.read(ref account_type);
			ba.read(ref source);
			ba.read(ref version);
			ba.read(ref clientip);
			ba.read(ref simulator);
			ba.read(ref language);
			ba.read(ref logintime);
			ba.read(ref reserve1);
			ba.read(ref reserve2);
			ba.read(ref sign);
		}
	}

	public class protoAuthorizeReqV3:MsgHead
	{
		public protoAuthorizeReqV3()
		{
			protocol_id = (uint)MsgType.PROTO_AUTHREQ_AUTHORIZE_V3;
		}

		/// <summary>
		/// The whole payload after the header is this one string.
		/// </summary>
		public string data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(data);
			packTail(ba);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref data);
		}
	}
	
	public class protoAuthorizeReqV4:MsgHead
	{
		public protoAuthorizeReqV4()
		{
			protocol_id = (uint)MsgType.PROTO_AUTHREQ_AUTHORIZE_V4;
		}

		public string data;
		/// <summary>
		/// extend comes after data, so a V4 message is a V3-shaped string followed by one more
		/// string.
		/// </summary>
		public string extend;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(data);
			ba.write(extend);
			packTail(ba);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref data);
			ba.read(ref extend);
        }
	}
}
