/*
 * Builds the request to enter a game room, tagged with the INTOGAMEREQUEST protocol id at
 * construction, and writes uin, room_id and is_robot after the header in the same order getData
 * reads them.
 */
using UnityEngine;
using FishStructs;

namespace FishStructs
{
    public class IntoGameRequest:MsgHead
    {
        public IntoGameRequest()
        {
            protocol_id = (uint)MsgType.INTOGAMEREQUEST;
        }

        public uint uin;
        public uint room_id;
        public int is_robot;
        public override void packData( ByteArray ba)
        {
            packHeader (ba);
            ba.write (uin);
            ba.write (room_id);
            ba.write (is_robot);
            packTail(ba);
        }
        public override void getData( ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
            ba.read (ref room_id);
            ba.read (ref is_robot);
        }
    }
}
