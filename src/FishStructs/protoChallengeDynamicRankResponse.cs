/*
 * Ranking reply made of a list of ranked entries, then a rank, room, schedule and score. The list
 * goes out as a count and five fields per entry, with the four single values after it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoChallengeDynamicRankResponse : MsgHead
    {  
         public List<NewRankInfoVip> vecRank = new List<NewRankInfoVip>();
        public uint rank;
        //玩家所在的渔场roomid
        public uint roomId;
        //比赛场次号
        public uint scheduleId;
        public uint score;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            // The count comes before the entries so the reader knows how many to rebuild; for two
            // entries the body is the count 2, then ten entry fields, then the four trailing
            // values.
            uint count = (uint)vecRank.Count;
            ba.write(count);
            foreach (NewRankInfoVip item in vecRank)
            {
                ba.write(item.uin);
                ba.write(item.nick);
                ba.write(item.score);
                ba.write(item.rank);
                ba.write(item.vip);
            }
            ba.write(rank);
            ba.write(roomId);
            ba.write(scheduleId);
            ba.write(score);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            uint count = 0;
            ba.read(out count);
            // Appends to vecRank without clearing it, so entries already in the list stay in front
            // of the decoded ones; a count of 0 skips the loop.
            for (uint i = 0; i < count; i++)
            {
                NewRankInfoVip pAdd = new NewRankInfoVip();
                ba.read(out pAdd.uin);
                ba.read(out pAdd.nick);
                ba.read(out pAdd.score);
                ba.read(out pAdd.rank);
                ba.read(out pAdd.vip);
                vecRank.Add(pAdd);
            }
            ba.read(out rank);
            ba.read(out roomId);
            ba.read(out scheduleId);
            ba.read(out score);
        }
            }
}
