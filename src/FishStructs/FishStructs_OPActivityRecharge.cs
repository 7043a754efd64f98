/*
 * Defines the request and response for an operating activity's detail. The request carries uin and
 * acti_id and sets its own protocol_id; the response carries the activity's ids, type, status,
 * text fields, time range and a list of activity data entries. Both pack the header, fields and
 * tail into a ByteArray and read the header and fields back in the same order. The list is written
 * as a UInt32 count followed by seven fields per entry.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
	//请求运营活动的首充信息
	public class protoOpActiDetialRequest : MsgHead
    {
		public protoOpActiDetialRequest()
		{
			// Each new request takes its protocol_id from MsgType here, so callers do not have to
			// set it before packing.
			protocol_id = (uint)MsgType.PROTO_OP_ACTI_DETIAL_REQUEST;
		}

		public uint uin;
		public uint acti_id;
		/*
		** 打包消息
		*/
		public override void packData(ByteArray ba){
			packHeader(ba);
			ba.write(uin);
			ba.write(acti_id);
			packTail(ba);
		}

		/*
        ** 解包消息
        */
		public override void getData(ByteArray ba){
			getHeader(ba);
			ba.read(ref uin);
			ba.read(ref acti_id); }
	}

	//返回一个首冲活动的信息
	//s o_op_first_recharge : o_msg_head{
	//	1  u32    acti_id;
	//	2  u32    type;//活动的类型，转盘等
	//	3  u32    op_type;
	//	4  u32    status;//
	//	5  string title;//标题
	//	6  string detial;//简单描述
	//	7  string rule_url;//
	//	8  u32    begin_time;
	//	9  u32    end_time;
	//	10 string extra;//附件描述
	//	11 vector<o_operate_activity_data> acti_data;//活动的附加信息,特殊同，转盘大奖信息
	public class protoOpActiDetialResponse : MsgHead{
		public uint acti_id;
		public uint type;
		public uint op_type;
		public uint status;
		public string title;//活动标题
		public string detial;//介绍
		public string rule_url;//规则
		public uint begin_time;
		public uint end_time;
		public string extra;
		public List<OperateActivityDataEx> acti_data = new List<OperateActivityDataEx>();

		/*
		** 打包消息
		*/
		public protoOpActiDetialResponse()
		{
		}

		/// <summary>
		/// Decodes the given bytes at once, so the fields are already filled when the constructor
		/// returns. The bytes must start with the header that getData reads first.
		/// </summary>
		public protoOpActiDetialResponse(byte[] data) : this()
		{
			getData(new ByteArray(data));
		}

		public override void packData(ByteArray ba){
			packHeader(ba);
			ba.write(acti_id);
			ba.write(type);
			ba.write(op_type);
			ba.write(status);
			ba.write(title);
			ba.write(detial);
			ba.write(rule_url);
			ba.write(begin_time);
			ba.write(end_time);
			ba.write(extra);
			// The count comes before the entries; for example, three entries give count 3 and then
			// 21 values, seven per entry in the order getData reads them.
			UInt32 count = (UInt32)acti_data.Count;
			ba.write(count);
			foreach(OperateActivityDataEx data in acti_data) {
				ba.write(data.acti_id);
				ba.write(data.postion);
				ba.write(data.note);
				ba.write(data.status);
				ba.write(data.complete_value);
				ba.write(data.target_value);
				ba.write(data.rewardid);
			}
			packTail(ba); }


		/*
        ** 解包消息
        */
		public override void getData(ByteArray ba){
			uint count = 0;
			uint i;
			OperateActivityDataEx actidata = default(OperateActivityDataEx);
				getHeader(ba);
				ba.read(ref acti_id);
				ba.read(ref type);
				ba.read(ref op_type);
				ba.read(ref status);
				ba.read(ref title);
				ba.read(ref detial);
				ba.read(ref rule_url);
				ba.read(ref begin_time);
				ba.read(ref end_time);
				ba.read(ref extra);
				ba.read(ref count);
				for(i = 0; i < count; i++) {
					actidata = new OperateActivityDataEx();
					ba.read(ref actidata.acti_id);
					ba.read(ref actidata.postion);
					ba.read(ref actidata.note);
					ba.read(ref actidata.status);
					ba.read(ref actidata.complete_value);
					ba.read(ref actidata.target_value);
					ba.read(ref actidata.rewardid);

					acti_data.Add(actidata);
				}		}
	}
}
