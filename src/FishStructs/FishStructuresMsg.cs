/*
 * Defines network message types that derive from MsgHead and carry their payload as public fields.
 * Where packData is overridden, it writes the header, then each field in declaration order to a
 * ByteArray, then a tail. getData reads the header and the same fields in the same order, so
 * sender and receiver must agree on field order and types. Request constructors set protocol_id,
 * and a response's byte[] constructor parses the buffer as soon as the object is built.
 */
using System.Collections.Generic;
  
namespace FishStructs
{
	public class ShootSelfRespone : MsgHead
	{
		public uint flag;
		public uint order;
		public int x;
		public int y;
		public uint leftCoin;
	}
}
namespace FishStructs
{
	public class StopServerNotice : MsgHead
	{
		public uint type;
		public string stopTime;
		public uint leftTime;
	}
}
namespace FishStructs
{
	public class SyncSceneRequest : MsgHead
	{
		public SyncSceneRequest()
		{
			// Set at construction so every instance carries this message's protocol id before it
			// is packed.
			protocol_id = (uint)MsgType.SYNC_SCENE_REQUEST;
		}

		public uint uin;
		public uint roomId;
		public uint tableId;

		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.uin);
			ba.write(this.roomId);
			ba.write(this.tableId);
			// The tail follows the three ids, but getData reads no tail and stops after tableId.
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.uin);
			ba.read(ref this.roomId);
			ba.read(ref this.tableId);
		}
	}
}
namespace FishStructs
{
	public class SyncSceneRespone : MsgHead
	{
		public uint roomId;
		public uint sceneId;
		public int status;
		public uint usetime;
		public List<FishData> fishdata = new List<FishData>();
		public SyncSceneRespone()
		{
		}

		/// <summary>
		/// Parses the buffer right away; fishdata is already an empty list from its initializer, so
		/// parsed entries are appended to it.
		/// </summary>
		public SyncSceneRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.roomId);
			ba.write(this.sceneId);
			ba.write(this.status);
			ba.write(this.usetime);
			// The count goes out as a uint ahead of the entries, and each entry sends only its
			// fishid. For example, three fish produce a count of 3 followed by three ids.
			ba.write((uint)this.fishdata.Count);
			foreach (FishData val in this.fishdata)
			{
				ba.write(val.fishid);
			}
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			uint count = 0;
			this.getHeader(ba);
			ba.read(ref this.roomId);
			ba.read(ref this.sceneId);
			ba.read(ref this.status);
			ba.read(ref this.usetime);
			// The count comes from the buffer, and zero leaves fishdata empty. Entries are added
			// to the existing list, so calling getData again on the same object adds to what is
			// already there.
			ba.read(ref count);
			for (uint i = 0; i < count; i++)
			{
				FishData val = new FishData();
				ba.read(ref val.fishid);
				this.fishdata.Add(val);
			}
		}
	}
}
namespace FishStructs
{
	public class SystemBroadcastRespone : MsgHead
	{
		public uint type;
		public string data;
		public SystemBroadcastRespone()
		{
		}

		public SystemBroadcastRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(this.type);
			ba.write(this.data);
			this.packTail(ba);
		}

		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref this.type);
			ba.read(ref this.data);
		}

	}
}
namespace FishStructs
{
	public class TaskInfoRespone : MsgHead
	{
		public List<TaskInfo> task_list;
	}
}
namespace FishStructs
{
	public class TicketExchangeRequest : MsgHead
	{
		public TicketExchangeRequest()
		{
			protocol_id = (uint)MsgType.TICKET_EXCHANGE_REQUEST;
		}

		public uint uin;
		public uint item_typeid;
		public int num;
	}
}
namespace FishStructs
{
	public class TicketExchangeRespone : MsgHead
	{
		public uint item_typeid;

		public TicketExchangeRespone()
		{
		}

		public TicketExchangeRespone(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// The payload after the header is just item_typeid.
			ba.read(ref item_typeid);
		}
	}
}
namespace FishStructs
{
	public class TicketRankRequest : MsgHead
	{
		public uint uin;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// The payload after the header is just uin.
			ba.read(ref uin);
		}
	}
}
namespace FishStructs
{
	public class TicketRankRespone : MsgHead
	{
		public List<RankInfo> rank_list;
		public uint rank;
	}
}
namespace FishStructs
{
	public class AlnonixResultRequest : MsgHead
	{
		public string orderid;
		public uint mz;
		public string md5;
		public string oid;
		public string spid;
		public string zdy;
		public string spuid;
	}
}
