/*
 * Defines the activity ranking request, which carries a uin, and its response, which carries a
 * list of ranking entries plus a single rank value. Each packs the header, its fields and the tail
 * into a ByteArray and reads the header and fields back in the same order.
 */
using System.Collections.Generic;

namespace FishStructs
{
	public class protoOARRankRequest : MsgHead {
		public uint  uin;
		/*
		** 打包消息  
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
	
	public class protoOARRankRespone : MsgHead{
		public List<RankInfo> rank_list = new List<RankInfo>();
		public uint rank;
//		s o_op_activity_commom_rank:o_msg_head
//		{
//			1 vector<o_op_acti_rank_info> rank_list; //2 u32 5个数据，rank 排行榜的数据，0表示无活动 。seg *5
//			2 u32 rank; //列表, 排名 （指数，不对）1级节点排第10名
//		}
		public override void packData(ByteArray ba){
			uint count;
			packHeader(ba);
			count = (uint)rank_list.Count;
			ba.write(count);
			foreach(RankInfo r in rank_list){
				ba.write(r.uin);
				ba.write(r.rank);
				ba.write(r.nick);
				ba.write(r.score);
				ba.write(r.begin_time);
			}
			// rank follows the last list entry, so a reader must consume every five-field entry,
			// as many as the count prefix gives, before reaching it. With an empty list, rank
			// comes right after a zero count.
			ba.write(rank);
			packTail(ba);
		}
		public override void getData(ByteArray ba){
			uint count = 0, i;
			RankInfo r = default(RankInfo);
				getHeader(ba);
				ba.read(ref count);
					for(i = 0; i < count; i++) {
					r = new RankInfo();
					ba.read(ref r.uin);
					ba.read(ref r.rank);
					ba.read(ref r.nick);
					ba.read(ref r.score);
					ba.read(ref r.begin_time);

					rank_list.Add(r);
				}
				ba.read(ref rank);
		}
	}
}
