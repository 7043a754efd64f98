/*
 * Defines the newbie login and newbie sign-in messages as MsgHead subclasses. Each one pairs
 * packData, which writes the header, its own fields and the tail into a ByteArray, with getData,
 * which reads the header and the same fields back in the same order. Lists go on the wire as a
 * UInt32 count followed by each element's fields in turn, so both sides must agree on the field
 * order inside every element. The request classes carry only a uin, while the responses carry
 * status values, reward ids and per-day or per-reward lists.
 */
using System;
using System.Collections.Generic;

namespace FishStructs
{
	//新手登录的信息
	public class protoNewbeeLoginInfoResponse : MsgHead {
		public string url;
		public uint leftTime;
		public uint currentDay;
		public uint currentDayRecharge;
		public List<NewbeeLoginInfo> vecDailyInfo = new List<NewbeeLoginInfo>();

		/*
		** 打包消息
		*/
		public override void packData(ByteArray ba){
			UInt32 count;
			packHeader(ba);
			ba.write(url);
			ba.write(leftTime);
			ba.write(currentDay);
			ba.write(currentDayRecharge);
			// The element count is written ahead of the entries so that getData knows how many
			// six-field groups to read; for example, two days give count 2 followed by twelve
			// values.
			count = (UInt32)vecDailyInfo.Count;
			ba.write(count);
			foreach(NewbeeLoginInfo oneDay in vecDailyInfo){
				ba.write(oneDay.day);
				ba.write(oneDay.rewardId1);
				ba.write(oneDay.status1);
				ba.write(oneDay.rewardId2);
				ba.write(oneDay.status2);
				ba.write(oneDay.rechargeNum);
			}
			packTail(ba);
		}

		/*
        ** 解包消息
        */
		public override void getData(ByteArray ba){
			UInt32 count = 0, i;
			NewbeeLoginInfo oDailyInfo = default(NewbeeLoginInfo);
			getHeader(ba);
			ba.read(ref url);
			ba.read(ref leftTime);
			ba.read(ref currentDay);
			ba.read(ref currentDayRecharge);
			ba.read(ref count);
			// Each pass builds a new NewbeeLoginInfo so list items never share one object. Entries
			// are appended to vecDailyInfo, so calling getData again on the same instance adds to
			// what is already in the list.
			for(i = 0; i < count; i++){
				oDailyInfo = new NewbeeLoginInfo();
				ba.read(ref oDailyInfo.day);
				ba.read(ref oDailyInfo.rewardId1);
				ba.read(ref oDailyInfo.status1);
				ba.read(ref oDailyInfo.rewardId2);
				ba.read(ref oDailyInfo.status2);
				ba.read(ref oDailyInfo.rechargeNum);
				vecDailyInfo.Add(oDailyInfo);
			}
		}
	}

	//请求某个指定用户的新手充玩送对象
	//s o_newbee_signininfo_request : o_msg_head {
	//	1 uin;
	//}
	public class protoNewbieSigninInfoRequest : MsgHead {
		public uint uin;
		/*
		** 打包消息  s o_newbee_signininfo_request : o_msg_head {
		**  uin;
		** }
		*/
		public override void packData(ByteArray ba){
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		/*
        ** 解包消息
        */
		public override void getData(ByteArray ba){
				getHeader(ba);
				ba.read(ref uin);
		}
	}

	//新手充玩送的活动的信息
	//s o_newbie_signin_info : o_msg_head{
	//	1  vector<o_signin_extra_reward_info> vec_extra_reward_info;//额外的信息
	//	2  u    s    status;//0 没有达到登陆要求，需要显示登陆按钮
	//							1 达到登陆要求，没有充足的vip等级，需要显示充值按钮
	//							2 达到要求，显示领取按钮
	//}
	public class protoNewbieSigninInfoResponse : MsgHead {
		public List<SigninExtraRewardInfo> vecExtraRewardInfo = new List<SigninExtraRewardInfo>();
		public UInt32 status;

		/*
		** 打包消息  s o_newbie_signin_info : o_msg_head{
		**  vec_signin_reward_info vec_extra_reward_info;
		** }
		*/
		public override void packData(ByteArray ba){
			UInt32 count;
			packHeader(ba);
			count = (UInt32)vecExtraRewardInfo.Count;
			// Status is written before the count and the list, which differs from the struct
			// comment above. getData also reads status first, so both methods must change
			// together.
			ba.write(status);
			ba.write(count);
			foreach(SigninExtraRewardInfo oneReward in vecExtraRewardInfo){
				ba.write(oneReward.day);
				ba.write(oneReward.rewardId);
				ba.write(oneReward.status);
			}
			packTail(ba);
		}

		/*
        ** 解包消息 s o_newbie_signin_info : o_msg_head{
        **  vec_signin_reward_info vec_extra_reward_info;
        ** }
        */
		public override void getData(ByteArray ba){
			UInt32 count = 0, i;
			SigninExtraRewardInfo oRewardInfo = default(SigninExtraRewardInfo);
			getHeader(ba);
			ba.read(ref status);
			ba.read(ref count);
			for(i = 0; i < count; i++){
				// A fresh SigninExtraRewardInfo for each entry keeps list items from sharing one
				// object, and each entry takes three reads that match the three writes in
				// packData.
				oRewardInfo = new SigninExtraRewardInfo();
				ba.read(ref oRewardInfo.day);
				ba.read(ref oRewardInfo.rewardId);
				ba.read(ref oRewardInfo.status);
				vecExtraRewardInfo.Add(oRewardInfo);
			}
		}
	}

	//领取一个首次充玩送的信息
	//请求某个指定用户的新手充玩送对象
	//s o_signin_request : o_msg_head {
	//	1 uin;
	//}
	public class protoNewbieSigninRequest : MsgHead {
		public uint uin;
		/*
		** 打包消息  s o_signin_request : o_msg_head {
		**  u32  uin;
		** }
		*/
		public override void packData(ByteArray ba){
			packHeader(ba);
			ba.write(uin);
			packTail(ba);
		}

		/*
        ** 解包消息
        */
		public override void getData(ByteArray ba){
			getHeader(ba);
			ba.read(ref uin);
		}
	}

	//领取首次充玩送信息，发送的响应包
	//s o_op_new_signin : o_msg_head{
	//	1 int    result;//领取的结果
	//	2 u32    rewardid;//领取的ID
	//}
	public class protoNewbieSigninResponse : MsgHead {
		public int result;
		public uint rewardId;

		/*
		** 打包消息  s o_op_new_signin : o_msg_head{
		**  int    result;
        **  u32    rewardid;
		** }
		*/
		public override void packData(ByteArray ba){
			packHeader(ba);
			// result goes before rewardId, and getData reads them back in that order.
			ba.write(result);
			ba.write(rewardId);
			packTail(ba);
		}


		/*
        ** 解包消息 s o_op_new_signin : o_msg_head{
        **  int    result;
        **  u32    rewardid;
        ** }
        */
		public override void getData(ByteArray ba){
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref rewardId);
		}
	}
}
