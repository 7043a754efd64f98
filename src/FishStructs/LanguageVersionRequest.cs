/*
 * Sends the client's language choice for a uin under the LANGUAGE_VERSION_REQUEST protocol id,
 * followed by four reserve ints that are written and read in fixed positions but never set in this
 * class.
 */
using UnityEngine;

namespace FishStructs
{
    public class LanguageVersionRequest:MsgHead
    {
        public LanguageVersionRequest()
        {
            protocol_id = (uint)MsgType.LANGUAGE_VERSION_REQUEST;
        }

        public uint uin;
        public int language;
        public int reserve1;
        public int reserve2;
        public int reserve3;
        public int reserve4;
        public override void packData( ByteArray ba)
        {
            packHeader (ba);
            ba.write (uin);
            ba.write (language);
            // The reserve fields hold fixed slots in the layout, so dropping one would shift every
            // field the other side reads after it.
            ba.write (reserve1);
            ba.write (reserve2);
            ba.write (reserve3);
            ba.write (reserve4);
            packTail (ba);
        }
        public override void getData( ByteArray ba)
        {
            getHeader (ba);
            ba.read (ref uin);
            ba.read (ref language);
            ba.read (ref reserve1);
            ba.read (ref reserve2);
            ba.read (ref reserve3);
            ba.read (ref reserve4);
        }
    }
}
