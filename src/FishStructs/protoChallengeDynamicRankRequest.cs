/*
 * Request naming a uin, a room and a schedule for which a ranking is asked. The three uint fields
 * follow the header in this order in both packData and getData, and packData closes with the tail.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public class protoChallengeDynamicRankRequest : MsgHead
    {  
        //用户uin
        public uint uin;
        //玩家所在的渔场roomid
        public uint roomId;
        //比赛场次号
        public uint scheduleId;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(uin);
            ba.write(roomId);
            ba.write(scheduleId);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out uin);
            ba.read(out roomId);
            ba.read(out scheduleId);
        }
            }
}
