/*
 * Encodes and decodes the reply to a room-entry request: the seat flag, the room id, a counted
 * list of every user's data, then maxscore, lefttime, shooting and shootingCondition. Each
 * GameUserData entry is written as six consecutive fields, and both methods must walk them in the
 * same order or every later field is misread.
 */
using System.Collections.Generic;
using UnityEngine;


namespace FishStructs
{
    public class IntoGameRespone:MsgHead
    {
        public short intoroom_flag;					///1:坐第一个位置 2:坐第二个位置	
        public uint room_id;					    ///房间ID
        public List<GameUserData> userdata = new List<GameUserData>(); 		///所有用户信息数据
        public uint maxscore;
        public uint lefttime;
        public byte shooting;
        public uint shootingCondition;
        public IntoGameRespone()
        {
        }

        public IntoGameRespone(byte[] data) : this()
        {
            getData(new ByteArray(data));
        }

        public override void packData( ByteArray ba)
        {
            packHeader (ba);
            ba.write (intoroom_flag);
            ba.write (room_id);

            // A room with two players writes 2, then uin, name, seatid, bullet, gunid and score
            // for the first player, and the same six fields for the second.
            uint len = (uint)userdata.Count;
            ba.write (len);
            foreach (var data in userdata) {
                ba.write (data.uin);
                ba.write (data.name);
                ba.write (data.seatid);
                ba.write (data.bullet);
                ba.write (data.gunid);
                ba.write (data.score);
            }
            ba.write (maxscore);
            ba.write (lefttime);
            ba.write (shooting);
            ba.write (shootingCondition);
            packTail (ba);
        }
        public override void getData( ByteArray ba)
        {
            uint len = 0;
            getHeader (ba);
            ba.read (ref intoroom_flag);
            ba.read (ref room_id);
            ba.read (ref len);
            // getData adds to userdata rather than replacing it, so reusing an instance keeps the
            // users it already held.
            for (uint i = 0; i < len; ++i) {
                var data = new GameUserData ();
                ba.read (ref data.uin);
                ba.read (ref data.name);
                ba.read (ref data.seatid);
                ba.read (ref data.bullet);
                ba.read (ref data.gunid);
                ba.read (ref data.score);
                userdata.Add (data);
            }
            ba.read (ref maxscore);
            ba.read (ref lefttime);
            ba.read (ref shooting);
            ba.read (ref shootingCondition);
        }
    }
}
