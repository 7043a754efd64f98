/*
 * Notification carrying a sender uin, the sender's nick name and a message text. Both methods
 * handle these three fields in the same order after the header; the two strings sit back to back,
 * so swapping them on one side only would mix up nick and message.
 */
using System.Runtime.CompilerServices;
using LitJson;
namespace FishStructs
{
    public   class protoBroadcastMsgNotify : MsgHead
    {  
        public uint fromUin;
        public string fromNickName;
        public string message;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void packData(ByteArray ba )
        {
            packHeader(ba);
            ba.write(fromUin);
            ba.write(fromNickName);
            ba.write(message);
            packTail(ba);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void getData(ByteArray ba)
        {
            getHeader(ba);
            ba.read(out fromUin);
            ba.read(out fromNickName);
            ba.read(out message);
        }
            }
}
